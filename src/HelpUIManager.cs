/*
 * Manages the help window. Init flags it active, blocks input, disables Room menu buttons and
 * hides the icon ad. HideWindow clears the black screen, re-enables input and deactivates the
 * object, which triggers OnDisable to restore the menu buttons, the friend button and the icon ad.
 */
using UnityEngine;
using UICommon;

public class HelpUIManager : GameUIManager {

	/// <summary>
	/// Static, so other code can check whether help is open without an instance.
	/// </summary>
	public static bool isActive = false;

	#region Variables

	public GameObject scrollView;
	protected static HelpUIManager instance;

	public static HelpUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (HelpUIManager)FindObjectOfType(typeof(HelpUIManager));
				if (instance == null)
				{
					Debug.LogError("HelpUIManager Instance Error");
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
		isActive = true;
		InputManager.inputEnable = false;
		RoomUIManager.SetAllMenuButtonActive(false);

		AdManager.Instance.HideIconAd();

		OnInitFnished();
	}

	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished ()
	{
		onInitFinished = true;

		TrackEventManager.Instance.OpenHelp();
		Debug.Log ("Initialized HelpUIManager");
	}

	/// <summary>
	/// Restores what Init turned off except input, which HideWindow re-enables itself.
	/// </summary>
	void OnDisable ()
	{
		isActive = false;
		RoomUIManager.SetAllMenuButtonActive(true);
		RoomUIManager.Instance.SetFriendButton();
		AdManager.Instance.ShowIconAd();
	}

	public void ResetScrollView ()
	{
		scrollView.GetComponent< UIScrollView > ().ResetPosition ();
	}

	public void HideWindow ()
	{
		GameStateManager.Instance.HideBlackScreen();
		InputManager.inputEnable = true;
		NGUITools.SetActive(gameObject, false);

		TrackEventManager.Instance.CloseHelp();
	}
	#endregion
}
