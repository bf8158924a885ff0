/*
 * Drives the shop screen. Each enable reruns Init, which shows the coin count, may show a tutorial
 * popup, builds the item list once, hides ads and reports the shop visit. Labels arrive through
 * SetUILabel from ShopUIRegister components.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;


public class ShopUIManager : GameUIManager {
	/// <summary>
	/// The identifier.
	/// </summary>
	public int[] itemIDs;
	/// <summary>
	/// The shop item object.
	/// </summary>
	public GameObject shopItemObject;
	/// <summary>
	/// The ui grid.
	/// </summary>
	public GameObject uiGrid;
	/// <summary>
	/// The confirm window.
	/// </summary>
	public GameObject confirmWindow;
	public GameObject finishedWindow;

	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	public enum UILabels {
		Coin,
		None
	}

	protected static ShopUIManager instance;
	
	public static ShopUIManager Instance {
		
		get {
			if (instance ==null) {
				
				instance = (ShopUIManager) FindObjectOfType (typeof ( ShopUIManager ) );
				
				if (instance == null) {
					
					Debug.LogError ("ShopUIManager Instance Error" );
				} 
			} 
			return instance;
		}
	}

	public override void Init ()
	{
		#region Show Device Coin
		int currentCoins = SaveDataManager.CharacterData.GetCurrentCoins();
		SetCoin(currentCoins);
		#endregion

		//ShopItemの表示
		TutorialWindowUIManager.Instance.ShowBuyableItemShopItemPopUp();

		// The list is built only while the grid is empty, so entries created on an earlier enable
		// are reused.
		if(uiGrid.transform.childCount == 0){
			List<Item> items = new List<Item>();
			foreach(var itemID in itemIDs){
				Item itemData = GameDataManager.ItemData.GetItem(itemID).GetComponent<Item>();
				items.Add(itemData);
			}
			// OrderBy is stable: prices 300, 100, 300 in itemIDs order become 100, then the two
			// 300 items in their original order.
			items = items.OrderBy(n => n.price).ToList();

			foreach(var item in items){
				GameObject shopItem = NGUITools.AddChild(uiGrid,shopItemObject);
				ShopItemUIManager itemUImng = shopItem.GetComponent<ShopItemUIManager>();
				// itemID must be set before Init, since the entry loads its item data by that id.
				itemUImng.itemID = item.itemID;
				itemUImng.Init();
			}
			uiGrid.GetComponent<UIGrid>().Reposition();
		}
		OnInitFnished ();
	}

	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}

	protected override void OnInitFnished ()
	{
		////広告非表示
		AdManager.Instance.HideBottomIcon();
		AdManager.Instance.HideIconAd();
		//goto Shop event
		TrackEventManager.Instance.GoToShop(gameObject.name);

		onInitFinished = true;
		Debug.Log("Initialized ShopUIManager");
	}

	/// <summary>
	/// Unlike the shop list screen, Init runs on every enable, including the first.
	/// </summary>
	void OnEnable(){
		Init();
		SoundManager.Instance.PlayBGM((int)GameDataManager.Sound.BGM.Shop);
	}

	/// <summary>
	/// Sets the U ILabel.
	/// </summary>
	/// <param name="ui">Ui.</param>
	/// <param name="label">Label.</param>
	public void SetUILabel(UILabels ui,UILabel label){
		uiLabels[(int)ui] = label;
	}

	/// <summary>
	/// Sets the coin.
	/// </summary>
	/// <param name="coin">Coin.</param>
	public void SetCoin(int coin){
		uiLabels[(int)UILabels.Coin].text = coin.ToString();
	}
}
