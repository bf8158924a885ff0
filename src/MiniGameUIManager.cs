/*
 * Controls the door mini game's buttons through static helpers that reach the scene instance. On
 * Start it hides the icon ad, then either mutes sound or starts the door BGM, following the saved
 * mute setting. TapTheDoor records the tap on MiniGameManager and hides the door button.
 */
using UnityEngine;

public class MiniGameUIManager : GameUIManager {


	protected static MiniGameUIManager instance;

	public static MiniGameUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MiniGameUIManager)FindObjectOfType(typeof(MiniGameUIManager));
				if (instance == null)
				{
					Debug.LogError("MiniGameUIManager Instance Error");
				}
			}
			return instance;
		}
	}

	public GameObject gameStartButton;
	public UISprite timeBar;

	public GameObject openDoorButton;

	public GameObject miniGameLogo;
	

	public static void HideGameStartButton()
	{
		NGUITools.SetActive(Instance.miniGameLogo, false);
		NGUITools.SetActive(Instance.gameStartButton, false);
	}


	public static void ShowDoorOpenButton()
	{
		NGUITools.SetActive(Instance.openDoorButton, true);
		// Starts 2 units lower on y and moves back to its placed position.
		iTween.MoveFrom(Instance.openDoorButton, iTween.Hash("y", -2.0f));
	}

	public static void HideDoorOpenButton()
	{
		NGUITools.SetActive(Instance.openDoorButton, false);
	}

	public void TapTheDoor()
	{
		// Sets the flag on MiniGameManager; the button is then hidden so it cannot be tapped
		// again.
		MiniGameManager.Instance.tapDoor = true;
		HideDoorOpenButton();
	}



	void Start()
	{
		AdManager.Instance.HideIconAd();

		bool isMute = SaveDataManager.CommonData.GetSoundMute();
		
		if (isMute)
		{
			SoundManager.Instance.volume.Mute = true;
		}
		else
		{
			SoundOn();
		}
	}

	// Update is called once per frame
	void Update () 
	{
	}

	void SoundOn()
	{
		SoundManager.Instance.PlayBGM((int)GameDataManager.Sound.BGM.Door);
	}
}
