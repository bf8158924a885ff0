/*
 * Shows and applies the result of a purchase. Init loads the item for itemID and the current coin
 * count. FinishPurchased then either reports too few coins, or deducts the price, plays a sound
 * and applies the purchase. Buying the rubbish-generation item in the Room state spawns rubbish
 * and refreshes the room HUD. Any other item is added to the owned list and the shop list is
 * refreshed. Both cases record the purchase event. Input is disabled while the window is enabled.
 */
using UnityEngine;

public class ShopFinishedUIManager : GameUIManager
{

		public enum UILabels
		{
				Message = 0,
				None = 1,
		}
		
		public ShopUIManager UImng;
		
		public int itemID;
		public UILabel[] uiLabels = new UILabel[(int)UILabels.None];
		private  Item itemData;
		private int myCoin;
		
		protected static ShopFinishedUIManager instance = null;
		
		public static ShopFinishedUIManager  Instance {
				get {
						if (instance == null) {
								instance = (ShopFinishedUIManager)FindObjectOfType (typeof(ShopFinishedUIManager));
								if (instance == null) {
										Debug.LogError ("ShopFinishedUIManager Instance Error");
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
			
				// Disables input again here as well as in OnEnable, so Init also works when called
				// on an already enabled window.
				InputManager.inputEnable = false;
				// Unlike the confirm dialog, itemID is used exactly as given, so the caller must
				// have set it first.
				itemData = GameDataManager.ItemData.GetItem (itemID).GetComponent<Item> ();
				myCoin = SaveDataManager.CharacterData.GetCurrentCoins ();
				FinishPurchased ();
				OnInitFnished ();
		}
		
		public override bool GetInitFinished ()
		{
				return  onInitFinished;
		}
		
		protected  override void OnInitFnished ()
		{
				onInitFinished = true;
				Debug.Log ("Initialized ShopFinishedUIManager");
		}

		public void SetUILabel (UILabels ui, UILabel label)
		{
				uiLabels [(int)ui] = label;
		}

		void FinishPurchased ()
		{


				// A price equal to the coin count still buys. Example: a price of 300 with 300
				// coins completes the purchase and leaves 0.
				if (itemData.price > myCoin) {
						uiLabels [(int)UILabels.Message].text = "不良币不足。\r\r\r\r";
				} else {
						SoundManager.Instance.PlaySE ((int)GameDataManager.Sound.SE.BuyItem);		
					SaveDataManager.CharacterData.AddCoins (-itemData.price);
			
						if (itemID == GameDataManager.Instance.generateAllRubishItemId && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room) {
								uiLabels [(int)UILabels.Message].text = "不良品出现了。\r\r\r\r\r\r\r\r\r\r" ;
								// Resets the saved generation time to -1. It then reinitializes
								// the rubbish manager and the room HUD, so the lowered coin count
								// is shown.
								SaveDataManager.RubbishData.SetLastGenerateRubbishTime (-1);
								RubbishManager.Instance.Init ();
								RoomUIManager.Instance.Init ();

					
						} else { 
								uiLabels [(int)UILabels.Message].text = "购入了\n房间里面的道具。请点击「＋」\n进行放置。\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r\r";
								SaveDataManager.ItemData.AddOwnItem (itemID);
								// Re-runs Init on the shop window and on each item entry, so they
								// reflect the new ownership and coin count.
								UImng.Init ();
								foreach (Transform child in UImng.uiGrid.transform) {
										child.GetComponent<ShopItemUIManager> ().Init ();
								}
						}

						TrackEventManager.Instance.BuyItem(itemID);
				}
		}

		void ResetUI()
		{

		
		}
		
		
		
		
}
