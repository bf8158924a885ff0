/*
 * Registers one NGUI widget on this object with the RoomOwnItemUIManager on its parent during
 * Awake. Each of the label, sprite and button selectors that is not None fetches the matching
 * component from this object and passes it to the manager's setter.
 */
using UnityEngine;

public class RoomOwnItemUIRegister : MonoBehaviour
{
		public RoomOwnItemUIManager uiManager;
		public RoomOwnItemUIManager.UILabels uiLabelName;
		public RoomOwnItemUIManager.Sprites itemImage;
		public RoomOwnItemUIManager.UIButtons buttonName = RoomOwnItemUIManager.UIButtons.None;





		/// <summary>
		/// The three checks are independent, so one object can register into more than one slot.
		/// The parent's manager is looked up again inside each branch that runs.
		/// </summary>
		void Awake ()
		{
				if (uiLabelName != RoomOwnItemUIManager.UILabels.None) {		// Labelの場合
						uiManager = transform.parent.GetComponent<RoomOwnItemUIManager> ();
						UILabel uiLabel = GetComponent<UILabel> ();
						uiManager.SetUILabel (uiLabelName, uiLabel);
				}
				
				if (itemImage != RoomOwnItemUIManager.Sprites.None) {			// Spriteの場合
						uiManager = transform.parent.GetComponent<RoomOwnItemUIManager> ();
						UI2DSprite sprite = GetComponent<UI2DSprite> ();
						uiManager.SetSpriteImage (itemImage, sprite);
				}
				
				if (buttonName != RoomOwnItemUIManager.UIButtons.None) {		// ButtonImageの場合
						uiManager = transform.parent.GetComponent<RoomOwnItemUIManager> ();
						UIButton uiButton = GetComponent<UIButton> ();
						uiManager.SetUIButton (buttonName, uiButton);
				}
				

		}

}
