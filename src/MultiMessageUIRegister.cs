/*
 * At Awake, registers this object's UILabel and/or UIButton into the MultiMessageUIManager on
 * uiMng under the selected enum slots; None skips that part.
 */
using UnityEngine;

public class MultiMessageUIRegister : MonoBehaviour 
{
	public GameObject uiMng;
	public MultiMessageUIManager.UILabels uiLabelName;
	/// <summary>
	/// Defaults to None, so a plain label registers no button.
	/// </summary>
	public MultiMessageUIManager.UIButtons buttonName = MultiMessageUIManager.UIButtons.None;

	void Awake()
	{
		if (uiLabelName != MultiMessageUIManager.UILabels.None)
		{
			MultiMessageUIManager mng = uiMng.GetComponent<MultiMessageUIManager>();
			UILabel label = GetComponent<UILabel>();

			mng.SetUILabel(uiLabelName, label);
		}

		if (buttonName != MultiMessageUIManager.UIButtons.None)
		{
			MultiMessageUIManager mng = uiMng.GetComponent<MultiMessageUIManager>();
			UIButton btn = GetComponent<UIButton>();

			mng.SetUIButton(buttonName, btn);
		}
	}
}
