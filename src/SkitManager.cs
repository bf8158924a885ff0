/*
 * Runs Utage scenarios. The opening skit plays once before the room scene loads, the tutorial skit
 * plays once, and any label can be played on demand. While a skit runs, input is off and a black
 * screen sits under the UI root; in the room scene the menu buttons and icon ad are also hidden.
 * Each play waits until the engine object is active, jumps to the label, then polls IsEndScenario
 * every frame before restoring state.
 */
using UnityEngine;
using System.Collections;
using Utage;

public class SkitManager : Manager {	
	
	public static SkitManager Instance {
		get {
			if(instance == null){
				instance = (SkitManager)FindObjectOfType(typeof(SkitManager));
				if(instance == null) {
					Debug.LogError("SkitManager Instance Error");
				}
			}
			return instance;
		}
	}
	protected static SkitManager instance;

	public AdvEngine engine;
	public string openingSkitName;
	public GameObject skitBlackScreen;

	public IEnumerator PlaySkit(string scenarioLabel)
	{
		Debug.Log("Call : " + scenarioLabel);
		// The Game scene is the room scene; only there are menu buttons and the icon ad hidden and shown
		// again.
		if (Application.loadedLevelName == SceneManager.Scene[(int)SceneManager.eScene.Game]) {
			RoomUIManager.SetAllMenuButtonActive(false);
			AdManager.Instance.HideIconAd();
		}
		bool mute = SaveDataManager.CommonData.GetSoundMute();
		if (mute)
		{
			// A saved mute also silences Utage's own sound by zeroing its master volume.
			Utage.SoundManager.GetInstance().MasterVolume = 0.0f;
		}
		InputManager.inputEnable = false;

		GameObject uiRoot = GameObject.FindWithTag("UIRoot");
		GameObject blackScreen = NGUITools.AddChild(uiRoot, skitBlackScreen);
		//SkitWindow以外の処理を止める
		while (! engine.gameObject.activeInHierarchy) {
			yield return null;
		}
		
		// Reached only after the engine object is active, which JumpScenario depends on.
		engine.JumpScenario(scenarioLabel);
		while (engine.IsEndScenario == false) {
			// Game sound is forced mute every frame of the skit; SoundSet afterwards restores it
			// from the saved setting.
			SoundManager.Instance.volume.Mute = true;
			yield return 0;
		}
		if (Application.loadedLevelName == SceneManager.Scene[(int)SceneManager.eScene.Game]) {
			RoomUIManager.SetAllMenuButtonActive(true);
			RoomUIManager.Instance.SetFriendButton();
			AdManager.Instance.ShowIconAd();
		}
		InputManager.inputEnable = true;
		SoundSet();
		NGUITools.Destroy(blackScreen);
	}

	/// <summary>
	/// Starts the opening skit and marks initialisation finished at once, without waiting for the
	/// skit to end.
	/// </summary>
	public override void Init(){
		StartCoroutine(PlayOpenigSkit());
		OnInitFnished();
		
	}
	public override bool GetInitFinished(){
		return onInitFinished;
	}
	protected override void OnInitFnished(){
		onInitFinished = true;
		Debug.Log("Initialized SkitManager");
	}
	
	// Use this for initialization
	void Start () {
		SoundSet();
	}

	void SoundSet()
	{
		bool mute = SaveDataManager.CommonData.GetSoundMute();
		if (mute)
		{
			SoundManager.Instance.volume.Mute = true;
			
		} else {
			
			SoundManager.Instance.volume.Mute = false;
		}
	}
	
	/// <summary>
	/// The finished flag is saved before the room scene loads, so later launches go straight to the
	/// room.
	/// </summary>
	public IEnumerator PlayOpenigSkit()
	{
		if (!SaveDataManager.SkitData.GetOpeningSkitFinished()) {

			while (! engine.gameObject.activeInHierarchy) {
				yield return null;
			}
			engine.JumpScenario(openingSkitName);
			NGUITools.SetActive(skitBlackScreen, true);
			
			while (engine.IsEndScenario == false) {
				yield return 0;
			}
			SaveDataManager.SkitData.SetOpeningSkitFinished();
			SceneManager.Instance.LoadRoomScene();
		} else {
			SceneManager.Instance.LoadRoomScene();
		}
		yield return null;
	}

	public IEnumerator PlayTutorialSkit()
	{
		// Menu buttons and input are turned off before the saved flag is checked, so they go off
		// even when the tutorial was already seen.
		RoomUIManager.SetAllMenuButtonActive(false);
		InputManager.inputEnable = false;
		if (!SaveDataManager.SkitData.GetTutorialSkitFinished()) {
			
			while (! engine.gameObject.activeInHierarchy) {
				yield return null;
			}
			engine.JumpScenario("Tutorial1");
			while (engine.IsEndScenario == false) {
				yield return 0;
			}
			SaveDataManager.SkitData.SetTutorialSkitFinished();
			TutorialWindowUIManager.Instance.ShowCollectableRubbish();
		} 
		yield return null;
	}

	/// <summary>
	/// Adds a fresh black-screen instance under the UIRoot-tagged object and returns it; the caller
	/// owns it and destroys it.
	/// </summary>
	public GameObject AddBackScreen()
	{
		GameObject uiRoot = GameObject.FindWithTag("UIRoot");
		GameObject blackScreen = NGUITools.AddChild(uiRoot, skitBlackScreen);
		return blackScreen;
	}

}
