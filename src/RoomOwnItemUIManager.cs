/*
 * Fills an owned-item info panel for itemID. Init reads the item's data and sprite from
 * GameDataManager, writes its name, a details text built from its experience entries and a sized
 * image, then turns the switch on if itemID is in any saved slot. SetItemToSlot writes the switch
 * state back into the slot chosen by RoomOwnUIManager.itemSlotId, then refreshes ItemManager and
 * the room UI. Widgets are registered into enum-indexed arrays through the Set* methods.
 */
using UnityEngine;
using System;

/*
 * Itemプレハブに置いて使用
 * Itemインフォメーション画面UI
 */
 
public class RoomOwnItemUIManager : GameUIManager {
	#region member veriable 
	/// <summary>
	/// Must be set before Init; also used by SetSwitchActive and SetItemToSlot.
	/// </summary>
	public int itemID;
	#endregion 
	
	#region member veriable declarations. 
	protected static RoomOwnItemUIManager instance;
	public static RoomOwnItemUIManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = (RoomOwnItemUIManager)FindObjectOfType( typeof(RoomOwnItemUIManager) ) ;

				if ( instance == null )
				{
					Debug.LogError ("RoomOwnItemUIManager Instance Error") ;
				}
			}

			return instance;
		}
	}
	#endregion
	
	#region UI EnumName 
	public enum UILabels 
	{
		ItemName=0,
		ItemDetails=1 ,
		None =2 ,
	}
	
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	#endregion
	
	#region UI SpriteImage EnumName
	public enum Sprites 
	{
		ItemImage=0,
		None=1,
	}
	
    public UI2DSprite[] itemImages = new UI2DSprite[(int)Sprites.None];
	#endregion

	#region UI Button EnumName 
	
    public enum UIButtons
	{
		SetItem=0 ,
		None=1 ,
	}
	
	public UIButton[] uiButtons = new UIButton[(int)UIButtons.None];

	#endregion
	
	
	#region Initial
	public override void Init(){

		int [] settingItems =  SaveDataManager.ItemData.GetSettingItems ();
		Item itemData = GameDataManager.ItemData.GetItem (itemID).GetComponent<Item>() ;
		SpriteRenderer itemImage = GameDataManager.ItemData.GetItem(itemID).GetComponent<SpriteRenderer>() ;
		

		SetItemName ( itemData.itemName );
		SetItemDetails ( itemData );
		SetItemImage ( itemImage.sprite );

		SetSwitchActive (settingItems);
		
		OnInitFnished();
	}
	
	public override bool GetInitFinished(){
		return onInitFinished ;
	}
	
	protected override void OnInitFnished(){
		
		onInitFinished = true ;
		Debug.Log ("Initialized RoomOwnItemUIManager") ;
	}
	#endregion

	#region set method, order to order XD
	public void SetUILabel(UILabels ui , UILabel label ){
		uiLabels [(int)ui] = label;
	}


	public void SetSpriteImage(Sprites sp , UI2DSprite sprite ){
		itemImages [(int)sp] = sprite;
	}
	
	public void SetUIButton(UIButtons btn , UIButton button ){
		uiButtons [(int)btn] = button;
	}


	private void SetItemName( string itemName ){

		uiLabels[(int)UILabels.ItemName].text = itemName ;	


	}

	private void SetItemDetails(Item itemData){

		// The interval is divided by 60 before display; for example, 120 shows as 2 followed by
		// the per-minute text.
		float intarval = itemData.generateItemExpIntervalTime / 60f ; 
		string text = Convert.ToString ( intarval ) + "每分钟" ;

		Exp [] exps = itemData.exps ;
		
		foreach (Exp exp in exps) {

			// Uses exact type comparisons, so subclasses of these experience types and any other
			// types add no line; each match appends one sentence with exp.GetExp().
			if (exp.GetType() == typeof (CreativityExp)){

				text += string.Format ("「个性」有{0}点可以回收。\r\r\r\r\r\r" , Convert.ToString ( exp.GetExp()));

			} else if (exp.GetType() == typeof (PhysicalExp )){
				
				text += string.Format ("「体力」有{0}点可以回收。\r\r\r\r\r\r\r\r" , Convert.ToString ( exp.GetExp()));
				
			} else if (exp.GetType() == typeof (PoliticExp )){
				
				text += string.Format ("「端庄」有{0}点可以回收。\r\r\r\r\r\r\r\r\r" , Convert.ToString ( exp.GetExp()));
				
			} else if (exp.GetType() == typeof (SmartExp )){
				
				text += string.Format ("「智力」有{0}点可以回收。\r\r\r\r\r\r\r" , Convert.ToString ( exp.GetExp()));
				
			} else if (exp.GetType() == typeof (SocialExp )){
				
				text += string.Format ("「社交」有{0}点可以回收。\r\r\r\r\r\r\r\r\r" , Convert.ToString ( exp.GetExp()));
				
			}
			
		}

		uiLabels[(int)UILabels.ItemDetails].text = text ;
	}

	private void SetItemImage ( Sprite sprite ){

		UI2DSprite itemImage = itemImages[(int)Sprites.ItemImage] ;

		itemImage.sprite2D = sprite;
		itemImage.MakePixelPerfect ();

		UIResizeImageS.SetImageSize ();

		// As with the S preset: the image is shrunk only when it reaches the preset bounds.
		if ( itemImage.height >= UIResizeImage.height || itemImage.width >= UIResizeImage.width ) {

			UIResizeImage.GetResizeImageSize ( itemImage );
		
		}

	}

	public  void SetSwitchActive( int [] settingItem ){
		Debug.Log ("Call SetSwitchActive");
		// A match in any slot turns the switch on; IndexOf returns -1 otherwise. Both branches
		// call OnSlide so the switch's position matches isOn.
		int index = System.Array.IndexOf (settingItem , itemID );


		SwitchButton switchButton = uiButtons[(int)UIButtons.SetItem].GetComponent<SwitchButton>();

		// スイッチボタンのisOnをfalseにする & スライド処理
		if ( index > -1) {
			
			switchButton.isOn = true ;		
			switchButton.OnSlide () ;
			
		} else {

			switchButton.isOn = false ;		
			switchButton.OnSlide () ;
		}
	}

	/// <summary>
	/// Greys out the switch button, clears the switch label and shows the switch's disabled text in
	/// the details label.
	/// </summary>
	public void SetSwitchDisable(){
		
		uiButtons[(int)UIButtons.SetItem].GetComponent<UIButton>().isEnabled = false ;
		SwitchButton switchButton = uiButtons[(int)UIButtons.SetItem].GetComponent<SwitchButton>();

		switchButton.label.text = string.Empty ;
		uiLabels[(int)UILabels.ItemDetails].text = switchButton.text_Desable ;

	}

	public void SetItemToSlot(){
		// スイッチの状態に応じてデータを入力
		// 渡すアイテムIDが0の場合、アイテム無しの状態になる
		int itemId ;
		// One flag per slot; only the slot being filled gets true, so clearing a slot resets no
		// timer. This assumes itemSlotId is 0 to 2.
		bool[] lastCollectItemTimeReset = new bool[3]{false , false , false};

		if ( !uiButtons[(int)UIButtons.SetItem].GetComponent<SwitchButton>().isOn ) {
			// if OFF set 0

			itemId = 0 ;
			Debug.Log ("Item is Not set" );

		} else {
			// if ON set itemID

			itemId = itemID;
			lastCollectItemTimeReset[RoomOwnUIManager.Instance.itemSlotId] = true ;
			TrackEventManager.Instance.SetItem (RoomOwnUIManager.Instance.itemSlotId , itemId );
			Debug.Log ("Item is set : " + itemID);

		}

		// Reads the whole saved array, changes only this slot and saves the whole array back.
		int [] settingItem = SaveDataManager.ItemData.GetSettingItems ();

		settingItem[RoomOwnUIManager.Instance.itemSlotId] = itemId;

		SaveDataManager.ItemData.SetSettingItems ( settingItem );

		// When GetCollectableItemExp is false, the timer call also receives -1 and the
		// collectable-exp tutorial is shown.
		if ( !SaveDataManager.ItemData.GetCollectableItemExp()){
			
			SaveDataManager.ItemData.SetLastCollectItemTime(lastCollectItemTimeReset, -1);
			TutorialWindowUIManager.Instance.ShowCollectableItemExp();
			
		}else{
			
			SaveDataManager.ItemData.SetLastCollectItemTime(lastCollectItemTimeReset);
			
		}

		// item manager obtain data of setting items.
		ItemManager.Instance.Init ();

		// close setting ui.
		RoomOwnUIManager.Instance.RefreshItemActive ();
		
	}

	void OnDisable (){

		Debug.Log("OnDisable RoomOwnUIManager");

	}
	#endregion

}
