/*
 * At Awake, hands this object's UILabel and/or UIButton to the MessageUIManager on uiMng under the
 * chosen enum slots; a None choice skips that registration.
 */
using UnityEngine;

public class MessageUIRegister : MonoBehaviour 
{
	public GameObject uiMng;
	public MessageUIManager.UILabels uiLabelName;
	/// <summary>
	/// Defaults to None, so a label-only object registers no button.
	/// </summary>
	public MessageUIManager.UIButtons buttonName = MessageUIManager.UIButtons.None;

	void Awake()
	{
		if (uiLabelName != MessageUIManager.UILabels.None)
		{
			MessageUIManager mng = uiMng.GetComponent<MessageUIManager>();
			UILabel label = GetComponent<UILabel>();

			mng.SetUILabel(uiLabelName, label);
		}

		if (buttonName != MessageUIManager.UIButtons.None)
		{
			MessageUIManager mng = uiMng.GetComponent<MessageUIManager>();
			UIButton btn = GetComponent<UIButton>();

			mng.SetUIButton(buttonName, btn);
		}
	}
}
