using UnityEngine;

public class ShopItemUIRegister : MonoBehaviour {
	/// <summary>
	/// The UI manager.
	/// </summary>
	public ShopItemUIManager uiManager;
	/// <summary>
	/// The name of the UI label.
	/// </summary>
	public ShopItemUIManager.UILabels uiLabelName;
	/// <summary>
	/// The item sprite.
	/// </summary>
	public ShopItemUIManager.Sprites itemImage;
	/// <summary>
	/// The name of the button.
	/// </summary>
	public ShopItemUIManager.UIButtons buttonName = ShopItemUIManager.UIButtons.None;

	/// <summary>
	/// Each field that is not None registers this object's component into the matching slot on the
	/// parent ShopItemUIManager.
	/// </summary>
	void Awake () {

		//登録処理



		if(uiLabelName != ShopItemUIManager.UILabels.None){
			// The parent lookup is repeated in every branch because each registration is
			// independent of the others.
			uiManager = transform.parent.GetComponent<ShopItemUIManager>();
			UILabel label = GetComponent<UILabel>();
			uiManager.SetUILabel(uiLabelName, label);
		}

		if(itemImage != ShopItemUIManager.Sprites.None){
			uiManager = transform.parent.GetComponent<ShopItemUIManager>();
			// The ItemImage slot expects a UI2DSprite and the WindowBody slot expects a UISprite,
			// so the slot has to match the component on this object.
			if(itemImage == ShopItemUIManager.Sprites.ItemImage){
				UI2DSprite image = GetComponent<UI2DSprite>();
				uiManager.SetSpriteImage(itemImage,image);
			}
			if(itemImage == ShopItemUIManager.Sprites.WindowBody){
				UISprite image = GetComponent<UISprite>();
				uiManager.SetUISpriteImage(itemImage,image);
			}


		}

		if(buttonName != ShopItemUIManager.UIButtons.None){
			uiManager = transform.parent.GetComponent<ShopItemUIManager>();
			UIButton button = GetComponent<UIButton>();
			uiManager.SetUIButton(buttonName,button);
		}

	}
}
