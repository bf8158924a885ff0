using UnityEngine;

public class ShopListUIRegister : MonoBehaviour {
	/// <summary>
	/// Name of the UI label.
	/// </summary>
	public ShopListUIManager.UILabels uiLabelName;

	void Awake () {

		//登録処理

		if(uiLabelName != ShopListUIManager.UILabels.None){
			UILabel label = GetComponent<UILabel>();
			// This goes through the static Instance lookup, so no parent hierarchy is required.
			ShopListUIManager.SetUILabel(uiLabelName, label);
		}
	}
}
