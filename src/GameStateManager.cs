/*
 * Keeps the current and previous game state in statics. StateChange switches them and swaps the
 * window objects indexed by state, either at once or behind a fade that blocks input. After a fade
 * into Room, Finished or Ending, it reactivates the room and re-initializes the character, item
 * and friend managers. Helper methods open the coin, free-coin, message and help windows over a
 * shared black screen, and Update quits on the Android back key.
 */
using UnityEngine;
using System.Collections;

public class GameStateManager : Manager
{
	public enum CurrentGameStates 
	{
		Room, 
        LevelUp, 
        ShopList,
        ItemShop,
        CoinShop,
		FreeCoinShop,
        Note,
		Ending,
        Finished,		
		Skit,
        None
	}

    public static CurrentGameStates CurrentGameState = CurrentGameStates.Room;
	public static CurrentGameStates PreviousGameState = CurrentGameStates.None;
	
    /// <summary>
    /// Length is the int value of None, so every state before None has a slot indexed by
    /// (int)state; None has no slot.
    /// </summary>
    public GameObject[] winows = new GameObject[(int)CurrentGameStates.None];

    // Fadeパネル
    public UIPanel fade;

    public UIPanel messageWindow;
    public UIPanel charMessageWindow;
    public UIPanel multiMessageWindow;
    public UIPanel coinWindow;
	public UIPanel freeCoinWindow;
    public UIPanel helpWindow;
	public GameObject room;

    public bool showCurrentState;

	public GameObject blackScreen;
	
	protected static GameStateManager instance;
	
	public static GameStateManager Instance
	{
		get
		{
            if( instance == null )
            {
                instance = (GameStateManager)FindObjectOfType( typeof( GameStateManager ) );
                if( instance == null )
                {
                    Debug.LogError( "GameStateManager Instance Error" );
                }	
            }
			
            return instance;
		}
	}
	public override void Init()
	{
		// FindWithTag only finds active objects, so the Room object must be active when Init runs.
		Instance.room = GameObject.FindWithTag("Room");
		OnInitFnished();
	}
	
	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}	
	
	protected override void OnInitFnished()
	{
		onInitFinished = true;
		Debug.Log("Initialized GameStateManager");
	}

	public static void StateChange(CurrentGameStates state, bool fade = true)
	{
		// Previous is recorded before overwriting so SwitchPanel can hide its window. Passing None
		// here would index past the winows array on this or the next switch.
		PreviousGameState = CurrentGameState;
        CurrentGameState = state;
		
        // フェード中はタッチを無効にする
		if (fade)
		{	
	        Instance.StartCoroutine(Instance.Fade());
		}
		else
		{
			Instance.SwitchPanel();
		}
    }
	
	/// <summary>
	/// Input is off for the whole sequence. Panels and room change only once the screen is fully
	/// covered, and input returns after the fade-in ends.
	/// </summary>
	IEnumerator Fade()
    {
        InputManager.inputEnable = false;
        yield return StartCoroutine(FadeOut());
		SwitchPanel();
		RoomSetActive();
		yield return StartCoroutine(FadeIn());
        InputManager.inputEnable = true;
	}

    //FadeOut完了後のRoomの表示
    void RoomSetActive()
	{
		// These three states show the room scene, and the managers are re-initialized here each
		// time one is entered through a fade.
		if (CurrentGameState == CurrentGameStates.Room || 
			CurrentGameState == CurrentGameStates.Finished ||
			CurrentGameState == CurrentGameStates.Ending
		) 
		{
        	Instance.room.SetActive(true);
			int charNum = SaveDataManager.CharacterData.GetCurrentStateID();
			CharacterManager.Instance.Init();
			CharacterManager.Instance.InitRoom(charNum);
			ItemManager.Instance.Init();
			FriendManager.Instance.Init();
		}
	}

	void SwitchPanel()
	{		
        // Hide comes before show, so switching to the same state deactivates and then reactivates
        // its window.
        NGUITools.SetActive(winows[(int)PreviousGameState], false);
        NGUITools.SetActive(winows[(int)CurrentGameState], true);
	}
	
	//----------------------------About UI---------------------------------	
    public IEnumerator FadeOut()
    {
        fade.gameObject.SetActive(true);
		fade.alpha = 0.0f;
		while (fade.alpha < 1.0f)
		{
			// Alpha rises 3 per real second, which is independent of timeScale, so a full fade-out
			// takes about a third of a second.
			fade.alpha+=RealTime.deltaTime*3;
			fade.alpha = Mathf.Clamp01(fade.alpha);
	        yield return null;
		}
    }
	
    public IEnumerator FadeIn()
    {
		// Starts from the current alpha, which is 1 after FadeOut, and hides the panel once it
		// reaches 0.
		while (fade.alpha > 0)
		{
			fade.alpha-=RealTime.deltaTime*3;
			fade.alpha = Mathf.Clamp01(fade.alpha);
        	yield return null;
		}
        fade.gameObject.SetActive(false);
    }

    public void ShowCoinWindow()
    {
		// Does nothing while the coin window is already open. The open tween plays only when the
		// free-coin window is closed and the state is Room.
		if (!coinWindow.gameObject.activeInHierarchy)		
		{
			ShowBlackScreen();
			
			// 無料コインウィンドウが開いていたら表示しない
			if (!freeCoinWindow.gameObject.activeInHierarchy)
			{
				if (CurrentGameState == GameStateManager.CurrentGameStates.Room)
				{
		            UITweener myTween = coinWindow.GetComponent<UITweener>();
		            myTween.ResetToBeginning();
		            myTween.Play(true);					
				}
			}

            NGUITools.SetActive(freeCoinWindow.gameObject, false);
            NGUITools.SetActive(coinWindow.gameObject, true);
		
			CoinUIManager.Instance.Init();
		}
	}

	public void ShowFreeCoinWindow()
	{
		ShowBlackScreen();

        // Because the free-coin window is deactivated first, the check below passes whenever its
        // parents are active, so each call re-initializes it and resets its scroll view.
        NGUITools.SetActive(freeCoinWindow.gameObject, false);
		if (!freeCoinWindow.gameObject.activeInHierarchy)
		{
	        NGUITools.SetActive(coinWindow.gameObject, false);
			NGUITools.SetActive(freeCoinWindow.gameObject, true);
		
			CoinUIManager.Instance.Init();
			CoinUIManager.Instance.ResetScrollView();
		}
	}
	
    //メッセージ処理（全体）
    public void ShowMessageWindow(string messageText, bool btnDisable)
    {
		ShowBlackScreen();
        NGUITools.SetActive(Instance.messageWindow.gameObject, true);
		MessageUIManager.Instance.ShowWindow(messageText, btnDisable);
	}
	
	public void ShowHelpWindow()
	{
		if (!helpWindow.gameObject.activeInHierarchy)
		{
			ShowBlackScreen();
	        NGUITools.SetActive(helpWindow.gameObject, true);
			HelpUIManager.Instance.Init();
			HelpUIManager.Instance.ResetScrollView();

           	UITweener myTween = helpWindow.GetComponent<UITweener>();
           	myTween.ResetToBeginning();
           	myTween.Play(true);
		}
    }

	void Start()
	{
	}
	
	void Update()
	{
		if(showCurrentState)
		{			
			Debug.Log(CurrentGameState);
		}
		ClickBuckKey();
	}
	
	void ClickBuckKey()
	{	
		// On Android, Escape is the back button; GetKey is true on every frame it is held, so
		// holding it quits.
		if( Application.platform == RuntimePlatform.Android )	
		{
			if( Input.GetKey( KeyCode.Escape ) )
			{
				Application.Quit();
			}
		}
	}

	//Show blackScreen
	public void ShowBlackScreen()
	{
		// Toggles only on a change of state, so repeated Show or Hide calls are harmless.
		if (!blackScreen.gameObject.activeInHierarchy)
		{
			NGUITools.SetActive(blackScreen.gameObject, true);	
		}
	}

	//Hide blackScreen
	public void HideBlackScreen()
	{
		if (blackScreen.gameObject.activeInHierarchy)
		{
			NGUITools.SetActive(blackScreen.gameObject, false);	
		}
	}
}
