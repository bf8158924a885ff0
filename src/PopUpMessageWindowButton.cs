/*
 * Opens the shared message window with this button's text and close-button setting, then hides its
 * parent object.
 */
using UnityEngine;

public class PopUpMessageWindowButton : MonoBehaviour
{
	public string messageText = null;
	public bool closeButtonDisable = false;

	void OnClick()
	{
		GameStateManager.Instance.ShowMessageWindow (messageText, closeButtonDisable);
		NGUITools.SetActive(transform.parent.gameObject, false);
	}
}
