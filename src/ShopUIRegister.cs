/*
 * Hands this object's UILabel to the ShopUIManager two parents up during Awake, unless uiLabelName
 * is None.
 */
using UnityEngine;

public class ShopUIRegister : MonoBehaviour {
	public ShopUIManager.UILabels uiLabelName;

	void Awake () {

		//登録処理

		if(uiLabelName != ShopUIManager.UILabels.None){
			UILabel label = GetComponent<UILabel>();
			transform.parent.parent.GetComponent<ShopUIManager>().SetUILabel(uiLabelName, label);
		}
	}
}
