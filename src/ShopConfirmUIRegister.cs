/*
 * During Awake, hands this object's UILabel to the ShopConfirmUIManager on the parent object under
 * the chosen slot, unless the slot is None.
 */
using UnityEngine;

public class ShopConfirmUIRegister : MonoBehaviour
{

		public ShopConfirmUIManager.UILabels uiLabelName;
		
		


		void Awake ()
		{
				if (uiLabelName != ShopConfirmUIManager.UILabels.None) {
						ShopConfirmUIManager uiManager = transform.parent.GetComponent<ShopConfirmUIManager> ();
						UILabel uiLabel = GetComponent<UILabel> ();
						uiManager.SetUILabel (uiLabelName, uiLabel);
				}
				
				
		}

}
