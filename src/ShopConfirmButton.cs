/*
 * On click, the No button hides the black screen and deactivates the parent window. Yes does
 * nothing in this handler.
 */
using UnityEngine;

public class ShopConfirmButton : MonoBehaviour {
	public enum ButtonType
	{
		Yes = 0,
		No = 1,
		None = 2,	
	}

	public ButtonType button;


	void OnClick()
	{
		switch (button)
		{
			case ButtonType.Yes:
					break;
			case ButtonType.No:
					GameStateManager.Instance.HideBlackScreen();
					NGUITools.SetActive(transform.parent.gameObject, false);
					break;
		}
	}






}
