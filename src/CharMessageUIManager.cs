/*
 * Shows a character speech window with a name and message, slides it up into place, and closes it
 * automatically after a fixed wait. ShowWindow activates the window, fills the labels through
 * Init, and restarts the close coroutine. SetDisable undoes Init's locking of input and Room menu
 * buttons, then hides the window. Label references arrive through SetUILabel and are kept in an
 * array indexed by the UILabels enum.
 */
using UnityEngine;
using System.Collections;
using UICommon;

public class CharMessageUIManager : GameUIManager {

	#region Variables

	public int currentMessageID = 0;

	public string nameText = null;
	public string messageText = null;

	private UITweener tween;
	private bool isAnimPlay = false;

	public int waitSecondForCloseWindow = 5;
	IEnumerator closeTimer;

	/// <summary>
	/// Sized by the None member, so there is one slot per real label (two here); None itself is
	/// never a valid index.
	/// </summary>
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	protected static CharMessageUIManager instance;

	public static CharMessageUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (CharMessageUIManager)FindObjectOfType(typeof(CharMessageUIManager));
				if (instance == null)
				{
					Debug.LogError("CharMessageUIManager Instance Error");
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

		uiLabels[(int)UILabels.Name].text = nameText;
		uiLabels[(int)UILabels.Message].text = messageText;

		// MoveFrom starts the window 2 units lower on y and moves it back to its placed position
		// over half a second.
		iTween.MoveFrom(gameObject, iTween.Hash("y", -2.0f, "time", 0.5f));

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

	/// <summary>
	/// Polls once per frame until a TweenScale is found, caches it, then rewinds and plays it
	/// forward.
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

		Instance.messageText = msg;
		Instance.Init ();

		// A new message restarts the close timer, so an earlier one cannot close it early.
		if (closeTimer != null)
			StopCoroutine(closeTimer);
		closeTimer = CloseWindowBySecond();
		StartCoroutine(closeTimer);
	}

	IEnumerator CloseWindowBySecond()
	{
		yield return new WaitForSeconds(waitSecondForCloseWindow);
		SetDisable();
	}

	#endregion

	public enum UILabels
	{
		Message,
		Name,
		None
	}
}
