/*
 * Runs the purchase-confirmation dialog. Init loads the item for itemID and writes its name and
 * price into the message label. ShowFinishedWindow swaps the confirm window for the finished
 * window, passes the item ID on and initializes the result dialog. Global input is turned off
 * through InputManager while the dialog is enabled and turned back on when it is disabled. The
 * room window pair is used for the rubbish-generation item bought in the Room state, and the shop
 * pair is used for everything else.
 */
using UnityEngine;

public class ShopConfirmUIManager : GameUIManager
{

		public enum UILabels
		{
				Message = 0,
				None = 1,
		}
		
		public ShopUIManager UImng;
		public RoomUIManager RoomUImng;
		public ShopFinishedUIManager finishedUIMng;
		
		public int itemID;
		public UILabel[] uiLabels = new UILabel[(int)UILabels.None];
		private Item itemData;
		
		protected static ShopConfirmUIManager instance = null;
		
		public static ShopConfirmUIManager  Instance {
				get {
						if (instance == null) {
								instance = (ShopConfirmUIManager)FindObjectOfType (typeof(ShopConfirmUIManager));
								if (instance == null) {
										Debug.LogError ("ShopConfirmUIManager Instance Error");
								}
						}
						return instance;
				}
		}

		void OnEnable ()
		{
				InputManager.inputEnable = false;
		}
		
		void OnDisable ()
		{
				InputManager.inputEnable = true;
		}
		
		public override void Init ()
		{
				// Any ID at or above generateAllRubishItemId loads the rubbish-generation item's
				// data. Lower IDs load their own item.
				if (itemID < GameDataManager.Instance.generateAllRubishItemId)
						itemData = GameDataManager.ItemData.GetItem (itemID).GetComponent<Item> ();
				else
						itemData = GameDataManager.ItemData.GetItem (GameDataManager.Instance.generateAllRubishItemId).GetComponent<Item> ();
			
				SetMessage (itemData.itemName, itemData.price);
				OnInitFnished ();
		}



		public  override bool GetInitFinished ()
		{
				return onInitFinished;
		}
		
		protected override void OnInitFnished ()
		{
				onInitFinished = true;
				Debug.Log ("Initialized ShopConfirmUIManager");
		}

		public  void SetUILabel (UILabels ui, UILabel label)
		{
				uiLabels [(int)ui] = label;
		}

		void SetMessage (string itemName, int price)
		{
		
		    // The item name goes on the first line, with the price and the buy prompt on the
		    // second. Example: a price of 200 puts "200" before the prompt, followed by the
		    // trailing carriage returns.
		    uiLabels [(int)UILabels.Message].text = string.Format ("{0}\n{1}硬币购买？\r\r\r\r\r\r\r", itemName, price);
		    
		   
		}

		public void ShowFinishedWindow ()
		{
				GameObject parent;
			
				// This condition must match the one in ShopFinishedUIManager.FinishPurchased, so
				// that the room windows are used exactly when the purchase spawns rubbish.
				if (itemID == GameDataManager.Instance.generateAllRubishItemId && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room) { 
						parent = RoomUImng.finishedWindow;
						NGUITools.SetActive (RoomUImng.finishedWindow, true);
						NGUITools.SetActive (RoomUImng.confirmWindow, false);
				} else {
						parent = UImng.finishedWindow;
						NGUITools.SetActive (UImng.finishedWindow, true);
						NGUITools.SetActive (UImng.confirmWindow, false);
				}
			
				// Set before Init, because Init loads the item from this ID.
				finishedUIMng.itemID = itemID;
			
				// Scales the shown window up from 1% of its size over 0.25 seconds.
				iTween.ScaleFrom (parent, iTween.Hash ("x", 0.01f, "y", 0.01f, "time", 0.25f));
				finishedUIMng.Init ();
		}

		
		
		
}
