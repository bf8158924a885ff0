/*
 * Shows a single-text message window with an optional close button. ShowWindow stores the text and
 * button flag on the instance, then Init writes the label, toggles the close button, locks input
 * and plays the scale-in tween. When the close button is hidden, the window instead closes itself
 * after waitSecondForCloseWindow seconds. SetDisable then re-enables input, hides the black screen
 * and restores the Room menu buttons.
 */
using UnityEngine;
using System.Collections;
using UICommon;

public class MessageUIManager : GameUIManager {

	#region Variables

	public int currentMessageID = 0;

	public string messageText = null;
	public bool btnDisable = false;

	private UITweener tween;
	private bool isAnimPlay = false;

	/// <summary>
	/// Whole seconds before an auto-close; being an int, fractional waits cannot be set.
	/// </summary>
	public int waitSecondForCloseWindow = 5;
	IEnumerator closeTimer;

	/// <summary>
	/// One slot per enum member before None; MessageUIRegister fills them in its Awake.
	/// </summary>
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];
	public UIButton[] uiButtons = new UIButton[(int)UIButtons.None];

	protected static MessageUIManager instance;

	public static MessageUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MessageUIManager)FindObjectOfType(typeof(MessageUIManager));
				if (instance == null)
				{
					Debug.LogError("MessageUIManager Instance Error");
				}
			}
			return instance;
		}
	}


	#endregion

	#region Func

	//init resource and screen.
	public override void Init ()
	{
		InputManager.inputEnable = false;

		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			RoomUIManager.SetAllMenuButtonActive(false);
		}

		currentMessageID = 0;

		uiLabels[(int)UILabels.Message].text = messageText;

		if ( btnDisable )
		{
			// The button may never have been registered, so a null slot is skipped rather than
			// toggled.
			if (uiButtons[(int)UIButtons.CloseButton] != null)
				NGUITools.SetActive(uiButtons[(int)UIButtons.CloseButton].gameObject, false);
		} 
		else
		{
			if (uiButtons[(int)UIButtons.CloseButton] != null)
				NGUITools.SetActive(uiButtons[(int)UIButtons.CloseButton].gameObject, true);
		}

		StartCoroutine(PlayWindowAnim());
		OnInitFnished();
	}

	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished ()
	{
		Debug.Log ("Initialized MessageUIManager");
		onInitFinished = true;
	}

	public void SetUILabel(UILabels ui, UILabel label)
	{
		uiLabels[(int)ui] = label;
	}	
	
	public void SetUIButton(UIButtons btn, UIButton button)
	{
		uiButtons[(int)btn] = button;
	}

	/// <summary>
	/// Waits frame by frame until a TweenScale exists and caches it, then rewinds and plays it
	/// forward so each opening animates from the start.
	/// </summary>
	IEnumerator PlayWindowAnim()
	{
		while (tween == null){
			tween = GetComponent<TweenScale>();
			yield return null;
		}

		tween.ResetToBeginning();
		tween.Play(true);
	}

	public void SetDisable()
	{
		InputManager.inputEnable = true;
		GameStateManager.Instance.HideBlackScreen();

		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			RoomUIManager.SetAllMenuButtonActive (true);
			RoomUIManager.Instance.SetFriendButton();
		}

		NGUITools.SetActive(gameObject, false);
	}

	public void ShowWindow(string msg, bool btnDisable)
	{
		NGUITools.SetActive(GameStateManager.Instance.messageWindow.gameObject, true);

		Instance.btnDisable = btnDisable;
		Instance.messageText = msg;
		Instance.Init ();

		// An earlier message's close timer is stopped so it cannot close this one.
		if (closeTimer != null)
			StopCoroutine(closeTimer);
		// Only windows without a close button get a timer; with the default of 5, such a window
		// disappears 5 seconds after ShowWindow.
		if (btnDisable)
		{
			closeTimer = CloseWindowBySecond();
			StartCoroutine(closeTimer);
		}
	}

	IEnumerator CloseWindowBySecond()
	{
		yield return new WaitForSeconds(waitSecondForCloseWindow);
		SetDisable();
	}

	#endregion


	public enum UIButtons
	{
		CloseButton,
		None
	}

	public enum UILabels
	{
		Message,
		None
	}
}
