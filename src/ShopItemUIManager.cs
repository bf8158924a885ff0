/*
 * Fills one entry of the shop's item list and opens the purchase confirmation for it.
 * ShopUIManager sets itemID and calls Init, which looks up the item prefab by that id and writes
 * price, name, exp details and image into the UI slots. Init also disables the confirm button when
 * the item is already owned. The slots are filled earlier by ShopItemUIRegister components through
 * the Set methods in Awake. ShowConfirmWindow hands the same itemID on to the confirm window, and
 * disabling the entry destroys it.
 */
using UnityEngine;
using System;

public class ShopItemUIManager : GameUIManager {
	/// <summary>
	/// The UI manager.
	/// </summary>
	private ShopUIManager UImng;
	/// <summary>
	/// The confirm window.
	/// </summary>
	private ShopConfirmUIManager confirmUIMng;
	/// <summary>
	/// The identifier.
	/// </summary>
	public int itemID;
	/// <summary>
	/// UIs.
	/// </summary>
	public UIButton[] uiButtons = new UIButton[(int)UIButtons.None];
	/// <summary>
	/// Each array is sized by its enum's trailing None member, which therefore counts the slots and
	/// is never a valid index. itemImages and itemBody share the Sprites enum, so each uses only
	/// one of its two slots.
	/// </summary>
	public UI2DSprite[] itemImages = new UI2DSprite[(int)Sprites.None];
	public UISprite[] itemBody = new UISprite[(int)Sprites.None];
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	public enum UILabels {
		Price,
		ItemName,
		ItemDetails,
		None
	}

	public enum Sprites {
		ItemImage,
		WindowBody,
		None
	}

	public enum UIButtons {
		Confirm,
		None
	}

	public override void Init ()
	{
		// The entry is created as a child of uiGrid, so this reaches the object two levels above
		// the grid, which must carry ShopUIManager.
		UImng = transform.parent.parent.parent.GetComponent<ShopUIManager>();
		confirmUIMng = UImng.confirmWindow.GetComponent<ShopConfirmUIManager>();
		#region Load Data
		Item itemData = GameDataManager.ItemData.GetItem(itemID).GetComponent<Item>();
		SpriteRenderer itemImage = GameDataManager.ItemData.GetItem(itemID).GetComponent<SpriteRenderer>();
		int[] ownItem = SaveDataManager.ItemData.GetOwnItems();
		#endregion

		#region SetUIs

		SetPrice(itemData.price);
		SetItemName(itemData.itemName);
		SetItemDetails(itemData);
		SetItemImage(itemImage.sprite);
		SetItemDesable(ownItem);

		#endregion

		OnInitFnished ();
	}

	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished ()
	{
		onInitFinished = true;
		Debug.Log("Initialized ShopUIManager");
	}
	/// <summary>
	/// Sets the UI label.
	/// </summary>
	/// <param name="ui">Ui.</param>
	/// <param name="label">Label.</param>
	public void SetUILabel(UILabels ui,UILabel label){
		uiLabels[(int)ui] = label;
	}

	public void SetSpriteImage(Sprites sp,UI2DSprite sprite){
		itemImages[(int)sp] = sprite;
	}
	public void SetUISpriteImage(Sprites sp,UISprite sprite){
		itemBody[(int)sp] = sprite;
	}

	public void SetUIButton(UIButtons btn,UIButton button){
		uiButtons[(int)btn] = button;
	}

	#region SetFunctions
	/// <summary>
	/// Sets the price.
	/// </summary>
	/// <param name="price">Price.</param>
	void SetPrice(int price){
		uiLabels[(int)UILabels.Price].text = price.ToString();
	}
	/// <summary>
	/// Sets the name of the item.
	/// </summary>
	/// <param name="itemName">Item name.</param>
	void SetItemName(string itemName){
		uiLabels[(int)UILabels.ItemName].text = itemName;
	}
	void SetItemDetails(Item itemData){
		// Seconds become fractional minutes: an interval of 600 gives 10 and 90 gives 1.5, printed
		// by Convert.ToString in the current culture.
		float generateItemExpIntervalMinutes = itemData.generateItemExpIntervalTime/60.0f;

		string itemDetail = "[e54793]"+Convert.ToString(generateItemExpIntervalMinutes)+"[-][000000]每分钟[-]";

		// Each recognised exp appends one NGUI colour-tagged line with its amount. The window body
		// sprite is overwritten each time, so the last recognised exp type picks the colour.
		foreach(var e in itemData.exps){
			if(e.GetType() == typeof(CreativityExp)){
				itemDetail += string.Format("[b1549b]『个性』[-][000000]有[-]\n[e54793]{0}[-][000000]Pt可回收。[-]\r\r\r\r",Convert.ToString(e.GetExp()));
				itemBody[(int)Sprites.WindowBody].spriteName = "innerbody_purple";
			}else if(e.GetType() == typeof(PhysicalExp)){
				itemDetail += string.Format("[f39820]『体力』[-][000000]有[-]\n[e54793]{0}[-][000000]Pt可回收。[-]\r\r\r\r\r\r",Convert.ToString(e.GetExp()));
				itemBody[(int)Sprites.WindowBody].spriteName = "innerbody_orenge";
			}else if(e.GetType() == typeof(PoliticExp)){
				itemDetail += string.Format("[2ca6e0]『端庄』[-][000000]有[-]\n[e54793]{0}[-][000000]Pt可回收。[-]\r\r\r\r\r\r\r",Convert.ToString(e.GetExp()));
				itemBody[(int)Sprites.WindowBody].spriteName = "innerbody_blue";
			}else if(e.GetType() == typeof(SmartExp)){
				itemDetail += string.Format("[66cc66]『智力』[-][000000]有[-]\n[e54793]{0}[-][000000]Pt可回收。[-]\r\r\r\r\r",Convert.ToString(e.GetExp()));
				itemBody[(int)Sprites.WindowBody].spriteName = "innerbody_green";
			}else if(e.GetType() == typeof(SocialExp)){
				itemDetail += string.Format("[ff6666]『社交』[-][000000]有[-]\n[e54793]{0}[-][000000]Pt可回收。[-]\r\r\r\r\r\r\r",Convert.ToString(e.GetExp()));
				itemBody[(int)Sprites.WindowBody].spriteName = "innerbody_red";
			}
		}

		uiLabels[(int)UILabels.ItemDetails].text = itemDetail;

	}
	/// <summary>
	/// Sets the item image.
	/// </summary>
	/// <param name="sprite">Sprite.</param>
	void SetItemImage(Sprite sprite){
		UI2DSprite itemImage = itemImages[(int)Sprites.ItemImage];
		itemImage.sprite2D = sprite;
		//加工
		itemImage.MakePixelPerfect();
		UIResizeImageS.SetImageSize();
		// Only images whose native size reaches the UIResizeImage limits in either dimension are
		// scaled down; smaller ones keep their pixel-perfect size.
		if(itemImage.height >= UIResizeImage.height || itemImage.width>= UIResizeImage.width ){
			UIResizeImage.GetResizeImageSize(itemImage);
		}

	}

	void SetItemDesable(int[] ownItem){
		// IndexOf returns -1 when the id is not owned. An owned item gets its confirm button
		// disabled, and nothing here enables it again.
		int itemIndex = Array.IndexOf(ownItem,itemID);
		if( itemIndex >-1){
			uiButtons[(int)UIButtons.Confirm].isEnabled = false;
		}
	}

	/// <summary>
	/// Shows the confirm window.
	/// </summary>
	public void ShowConfirmWindow(){
		GameObject confirmWindow = UImng.confirmWindow;
		UITweener tween = confirmWindow.GetComponent<UITweener>();
		tween.ResetToBeginning();
		tween.Play(true);
		NGUITools.SetActive(UImng.confirmWindow,true);

		// itemID is assigned before Init, so the confirm window is initialised with this entry's
		// id.
		confirmUIMng.itemID = itemID;
		confirmUIMng.Init();
	}
	#endregion

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable(){
		Destroy(gameObject);
		System.Array.Clear(itemImages,0,itemImages.Length);
		Resources.UnloadUnusedAssets();
	}
}
