/*
 * Runs the sequence a character plays when it levels up to its last state, and resets save data
 * when the player replays. Ending drives that sequence as one coroutine: two timed messages, a
 * cut-in built by CutIn, a skit, a re-setup of the managers, collection bookkeeping, two titles
 * and a reload of the Game scene. ShowMessage and ShowEndingMessage both read the state's
 * messagesText list, through the single and the multi message windows. ReplayGame deletes every
 * PlayerPrefs key except a kept set, then goes to the Title scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SaveDataManager;

public class EndingManager : Manager
{
	public bool endingMessageFinished = false;

	public GameObject heightTitle;
	public GameObject finishedTitle;
	
	#region Singleton
	protected static EndingManager instance;

	/// <summary>
	/// Lazily looks up the scene's EndingManager on first access; if none exists it logs an error
	/// and returns null, so callers then fail on use.
	/// </summary>
	public static EndingManager Instance {
		get {
			if(instance == null){
				instance = GameObject.FindObjectOfType(typeof(EndingManager)) as EndingManager;
				if( instance == null ){
					Debug.LogError("EndingManager Instance Error");
				}
			}		
			return instance;
		}
	}
	#endregion	

	/// <summary>
	/// Init has no setup work of its own and marks itself finished at once.
	/// </summary>
	public override void Init()
	{
		OnInitFnished();
	}

	public override bool GetInitFinished()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished()
	{		
		onInitFinished = true;

		Debug.Log("Initialized EndingManager");
	}

	public IEnumerator Ending(int levelUpStateID)
	{
		GameObject uiRoot = GameObject.FindWithTag("UIRoot");

		// MessageWindowの深度を調整
		GameStateManager.Instance.messageWindow.gameObject.GetComponent<UIPanel>().depth = 100;
		// Each ShowMessage call shows the current message ID and then increments it: starting from
		// 0, this call shows messagesText[0] and the call after the fade shows messagesText[1].
		yield return StartCoroutine(ShowMessage(levelUpStateID));
		yield return StartCoroutine(GameStateManager.Instance.FadeOut());

		yield return StartCoroutine(ShowMessage(levelUpStateID));	
		GameObject cutIn = CutIn(levelUpStateID);
		yield return StartCoroutine(GameStateManager.Instance.FadeIn());

		yield return new WaitForSeconds(5.0f);
		// The cut-in object's name is passed to tracking, so it must be read before the object is
		// destroyed.
		TrackEventManager.Instance.Ending(cutIn.name);

		GameObject.Destroy(cutIn);

		// カットイン終了後にスキット再生、黒背景を一番したにすることで裏の広告表示とミュート制御を行わない様にしている
		GameObject blackScreen = SkitManager.Instance.AddBackScreen();
		// The state's cutIn value selects both the cut-in prefab in CutIn and the skit played
		// here.
		State state = GameDataManager.CharacterData.GetState(levelUpStateID);
		yield return StartCoroutine(SkitManager.Instance.PlaySkit(state.cutIn));

		// マネージャー初期化
		CharacterData.SetCurrentStateID(levelUpStateID);
		GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Ending; 
		// Needs a ManagerInitializer on this object's parent. SetUp is started without waiting, so
		// it runs while the fade below plays.
		ManagerInitializer initializer = this.transform.parent.GetComponent<ManagerInitializer>();
		StartCoroutine(initializer.SetUp());

		// 背景画像を小屋wを切り替えるタイミングでフェードと重なる
		yield return StartCoroutine(GameStateManager.Instance.FadeOut());

		// 現在の状態を図鑑データに保存
		bool hasItem = CollectedData.AddCollectedState(levelUpStateID, SaveKeys.eKey.CollectedJob);
		// 新規アイテムゲットの場合キーを追加
		if(hasItem)
		{
			CollectedData.AddCollectedState(levelUpStateID, SaveKeys.eKey.NewCollectedJob);
			RoomUIManager.Instance.SetNewItemBadge();
		}		

		// 高さタイトル
		GameObject heightTitleObj = NGUITools.AddChild(uiRoot, heightTitle);
		yield return new WaitForSeconds(3.0f);
		// 文言変更前に破棄
		Destroy(heightTitleObj);

		// 終了タイトル表示
		GameObject finishedTitleObj = NGUITools.AddChild(uiRoot, finishedTitle);
		yield return new WaitForSeconds(3.0f);		
		Destroy(finishedTitleObj);

		// 黒背景を破棄
		GameStateManager.CurrentGameState = GameStateManager.CurrentGameStates.Finished;
		CharacterData.AddClearedCount();
		StartCoroutine(initializer.SetUp());
 		NGUITools.Destroy(blackScreen);

 		// シーンを再度読み込む
 		Application.LoadLevel("Game");
		yield return StartCoroutine(GameStateManager.Instance.FadeIn());
		SoundManager.Instance.PlayBGM((int)GameDataManager.Sound.BGM.Room);
	}

	/// <summary>
	/// Builds the cut-in under the UI root with a star particle attached, and switches from the BGM
	/// to level-up music. The caller owns and destroys the returned object.
	/// </summary>
	private GameObject CutIn(int levelUpStateID)
	{
		// 広告非表示
		AdManager.Instance.HideIconAd();

		// カットイン再生
		State state = GameDataManager.CharacterData.GetState(levelUpStateID);

		GameObject uiRoot = GameObject.FindWithTag("UIRoot");
		GameObject cutInItem = GameDataManager.CharacterData.GetCutIn(state.cutIn);
		GameObject cutIn = NGUITools.AddChild(uiRoot, cutInItem);
		
		GameObject starParticleItem = GameDataManager.CharacterData.GetStarParticle("Star");
		GameObject starParticle = NGUITools.AddChild(cutIn, starParticleItem);
		// Places the stars 400 units above the cut-in's centre in its local space.
		starParticle.transform.localPosition = new Vector3(0.0f, 400.0f, 0.0f);

		SoundManager.Instance.StopBGM();
		SoundManager.Instance.PlayMusic((int)GameDataManager.Sound.Music.LevelUp);

		return cutIn;
	}

	private IEnumerator ShowMessage(int levelUpStateID)
	{
		// 最終段階へのレベルアップを示すメッセージを表示
		State state = GameDataManager.CharacterData.GetState(levelUpStateID);
		List<string> messagesText = state.messagesText;

		// MessageWindowを表示
		NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject, true);

		// 最初の説明
		int messageID = MessageUIManager.Instance.currentMessageID;
		// Throws if the current message ID is past the end of the state's message list.
		MessageUIManager.Instance.messageText = messagesText[messageID];
		MessageUIManager.Instance.btnDisable = true;
		MessageUIManager.Instance.Init();

		// 待機
		yield return new WaitForSeconds(4.0f);
		
		// メッセージ無効
		MessageUIManager.Instance.SetDisable();
		MessageUIManager.Instance.currentMessageID++;
	}

	/// <summary>
	/// Shows the state's messages in the multi message window starting from ID 2, which follows the
	/// two IDs consumed by the ShowMessage calls in Ending if the ID began at 0. Buttons are
	/// disabled and the first message is shown at once.
	/// </summary>
	public void ShowEndingMessage(int levelUpStateID)
	{
		// 最終段階へのレベルアップを示すメッセージを表示
		State state = GameDataManager.CharacterData.GetState(levelUpStateID);
		List<string> messages = state.messagesText;

		if(!GameStateManager.Instance.multiMessageWindow.gameObject.activeInHierarchy)
		{
			// MessageWindowを表示
			NGUITools.SetActive(GameStateManager.Instance.multiMessageWindow.gameObject, true);
		}

		// 最初の説明
		MultiMessageUIManager.Instance.currentMessageID = 2;
		MultiMessageUIManager.Instance.messages = messages;
		MultiMessageUIManager.Instance.btnDisable = true;
		MultiMessageUIManager.Instance.Init();

		// 最初の説明をすぐに表示
		MultiMessageUIManager.Instance.NextMessage();
	}

	public void ReplayGame()
	{
		// Walks every save key and skips progress, collection, setting, shop and tutorial keys
		// plus the Max value. Each other key is deleted by indexing SaveKeys.Key with the enum
		// value, so that array must follow the enum order.
		foreach(SaveDataManager.SaveKeys.eKey key in Enum.GetValues(typeof(SaveDataManager.SaveKeys.eKey)))
		{
			if(key == SaveKeys.eKey.CurrentCoins)     { continue; }
			if(key == SaveKeys.eKey.SettingItems)     { continue; }
			if(key == SaveKeys.eKey.OwnItems)         { continue; }
			if(key == SaveKeys.eKey.CollectedSon)     { continue; }
			if(key == SaveKeys.eKey.CollectedJob)     { continue; }
			if(key == SaveKeys.eKey.CollectedFriend)  { continue; }
			if(key == SaveKeys.eKey.CollectedRubbish) { continue; }
			if(key == SaveKeys.eKey.ClearedCount)     { continue; }
			if(key == SaveKeys.eKey.ClearedCount)     { continue; }
			if(key == SaveKeys.eKey.NewCollectedSon)  { continue; }
			if(key == SaveKeys.eKey.NewCollectedJob)  { continue; }
			if(key == SaveKeys.eKey.NewCollectedFriend)  { continue; }
			if(key == SaveKeys.eKey.NewCollectedRubbish)	{ continue; }
			
			if(key == SaveKeys.eKey.SoundMute)           { continue; }
			if(key == SaveKeys.eKey.ActiveShareTwetter)  { continue; }
			if(key == SaveKeys.eKey.ActiveShareFB)       { continue; }
			if(key == SaveKeys.eKey.TutorialFinished)    { continue; }
			if(key == SaveKeys.eKey.BuyableItemShowUp)   { continue; }
			if(key == SaveKeys.eKey.BuyableItemBudge )   { continue; }
			if(key == SaveKeys.eKey.BuyableShopList)     { continue; }
			if(key == SaveKeys.eKey.BuyableShopItem)     { continue; }
			if(key == SaveKeys.eKey.SetBuyShopItem)      { continue; }
			if(key == SaveKeys.eKey.SettableShopItem)    { continue; }
			if(key == SaveKeys.eKey.CollectableItemExp)  { continue; }
			if(key == SaveKeys.eKey.CollectCompleteItemExp) { continue; }
			if(key == SaveKeys.eKey.CollectableRubbish)   { continue; }
			if(key == SaveKeys.eKey.CollectableRubbish)   { continue; }
			if(key == SaveKeys.eKey.FirstLvUpCompleted)   { continue; }
			if(key == SaveKeys.eKey.FirstFriendVisited)   { continue; }
			if(key == SaveKeys.eKey.FriendGameUnlocked)   { continue; }
			if(key == SaveKeys.eKey.OpeningSkit)   		{ continue; }
			if(key == SaveKeys.eKey.TutorialSkit)   		{ continue; }

			if(key == SaveKeys.eKey.Max) { continue; }

			// それ以外を破棄
			PlayerPrefs.DeleteKey(SaveKeys.Key[(int)key]);
			Debug.Log("Delete : " + SaveKeys.Key[(int)key]);
		}

		// リプレイイベント送信
		int _clearedCount = CharacterData.GetClearedCount();
		TrackEventManager.Instance.ReplayGame(_clearedCount);

		// タイトルへ遷移
		StartCoroutine(GameStateManager.Instance.FadeOut());
		Application.LoadLevelAsync("Title");
	}
}
