/*
 * Shows a sequence of messages one at a time, advanced by NextMessage. Each call shows the next
 * entry by index through SetMessageTxt and makes sure the label has a typewriter effect. Once the
 * list is exhausted, it invokes onMessageFinished for state IDs 3 and 6, or marks the ending
 * message as done for other states, and then hides the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UICommon;

public class MultiMessageUIManager : GameUIManager {

	#region Variables

	public int currentMessageID = 0;

	public string messageText = null;
	public List<string> messages;

	public bool btnDisable = false;

	private UITweener tween;
	private bool isAnimPlay = false;

	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];
	public UIButton[] uiButtons = new UIButton[(int)UIButtons.None];

	/// <summary>
	/// Callback run when the messages for state 3 or 6 run out; it has to be assigned before the
	/// last NextMessage call.
	/// </summary>
	public OnMessageFinished onMessageFinished;

	protected static MultiMessageUIManager instance;

	public static MultiMessageUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (MultiMessageUIManager)FindObjectOfType(typeof(MultiMessageUIManager));
				if (instance == null)
				{
					Debug.LogError("MultiMessageUIManager Instance Error");
				}
			}
			return instance;
		}
	}

	#endregion

	#region Func

	public override void Init ()
	{
		SetMessageTxt();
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

	void SetMessageTxt()
	{
		uiLabels[(int)UILabels.Message].text = messageText;

		// Only hides the next button; ShowNextButton is what shows it again.
		if ( btnDisable )
		{
			if (uiButtons[(int)UIButtons.NextButton] != null)
			{
				NGUITools.SetActive(uiButtons[(int)UIButtons.NextButton].gameObject, false);
			}
		}
	}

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
		NGUITools.SetActive(gameObject, false);
	}

	public void ShowNextButton()
	{
		NGUITools.SetActive(uiButtons[(int)UIButtons.NextButton].gameObject, true);
	}

	public void NextMessage()
	{
		MyTypewriterEffect typeWriterEff = uiLabels[(int)UILabels.Message].GetComponent<MyTypewriterEffect>();

		int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
		State state = GameDataManager.CharacterData.GetState(currentStateID);

		// For state IDs 3 and 6 the caller's list is used in full. Otherwise checkCount comes from
		// the current list before it is replaced with the state's messages; for example, 4 old
		// messages give checkCount 3, so indices 0 to 2 of the state's list are shown.
		int checkCount;
		if (currentStateID == 3 || currentStateID == 6)
		{
			checkCount = messages.Count;
		}
		else
		{
			checkCount = messages.Count - 1;
			messages = state.messagesText;
		}

		if (checkCount > currentMessageID)
		{
			messageText = messages[currentMessageID];
			SetMessageTxt();

			// Added only when missing, so repeated calls do not stack typewriter components.
			if (typeWriterEff == null)
			{
				uiLabels[(int)UILabels.Message].gameObject.AddComponent<MyTypewriterEffect>();
			}

			// The index advances after display, so the first call shows index 0.
			currentMessageID++;
		}
		else
		{
			if (currentStateID == 3 || currentStateID == 6)
			{
				onMessageFinished();
			}
			else
			{
				EndingManager.Instance.endingMessageFinished = true;
			}
			SetDisable();
		}
	}

	#endregion

	public delegate void OnMessageFinished();

	public enum UIButtons
	{
		NextButton,
		None
	}

	public enum UILabels
	{
		Message,
		None
	}
}
