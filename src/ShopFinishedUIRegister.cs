/*
 * During Awake, hands this object's UILabel to the ShopFinishedUIManager on the parent object
 * under the chosen slot, unless the slot is None.
 */
using UnityEngine;

public class ShopFinishedUIRegister : MonoBehaviour
{

		public ShopFinishedUIManager.UILabels uiLabelName;
		
	


		void Awake ()
		{
				if (uiLabelName != ShopFinishedUIManager.UILabels.None) {
						ShopFinishedUIManager uiManager = transform.parent.GetComponent<ShopFinishedUIManager> ();
						UILabel uiLabel = GetComponent<UILabel> ();
						uiManager.SetUILabel (uiLabelName, uiLabel);
				}
				
			

		}

}
