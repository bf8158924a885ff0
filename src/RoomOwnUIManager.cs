/*
 * Builds and manages the grid of owned-item entries shown when the player picks an item for a room
 * slot. Init reads the owned and set items from save data and, only when the grid is empty, adds
 * one entry per owned item in reverse of the saved order. It disables the switch of any item
 * already set in a different slot. OnDisable clears the static isActive flag and destroys the
 * entries, so the next Init rebuilds them. RefreshItemActive later slides off the switch of any
 * entry whose item is no longer set in any slot.
 */
using UnityEngine;

public class RoomOwnUIManager : GameUIManager
{

		public static bool isActive = false;		// アクティブかどうか
		/// <summary>
		/// The slot the window was opened for. The caller sets it before Init, so an item already
		/// placed in this same slot keeps its switch enabled.
		/// </summary>
		public int itemSlotId;
		public GameObject uiGrid;
		public GameObject ownItemObject;
		public GameObject noItemText;
		
		protected static RoomOwnUIManager instance = null;

		/// <summary>
		/// Finds the scene instance on first use and caches it. If none is found it logs an error
		/// and returns null.
		/// </summary>
		public static  RoomOwnUIManager Instance {
				get {
						if (instance == null) {
								instance = (RoomOwnUIManager)FindObjectOfType (typeof(RoomOwnUIManager));
								if (instance == null) {
										Debug.LogError ("RoomOwnUIManager Instance Error");
								}
						}
						return instance;
				}
		}


		public override void Init ()
		{
				int[] ownItems = SaveDataManager.ItemData.GetOwnItems ();
				int[] settingItems = SaveDataManager.ItemData.GetSettingItems ();

				// Entries are built only into an empty grid, so calling Init again while entries
				// remain does not duplicate them.
				if (uiGrid.transform.childCount == 0) {

						System.Array.Reverse (ownItems);

			
						if (ownItems.Length == 0)
								NGUITools.SetActive (noItemText, true);
						else
								NGUITools.SetActive (noItemText, false);
			
						foreach (int itemID in ownItems) {
								GameObject item = NGUITools.AddChild (uiGrid, ownItemObject);
								RoomOwnItemUIManager itemUIManager = item.GetComponent<RoomOwnItemUIManager> ();
								itemUIManager.itemID = itemID;
								itemUIManager.Init ();

				
								// Example: with settingItems {5, 7} and itemSlotId 1, item 5 is
								// set in slot 0, which is another slot, so its switch is disabled.
								// Item 7 is set in this slot and stays enabled.
								for (int i = 0; i < settingItems.Length; i ++) {
										if (settingItems [i] == itemID && itemSlotId != i) {
												itemUIManager.SetSwitchDisable ();
										}
								}
						}
				}
			


				

				isActive = true;
				OnInitFnished ();
		}

		public  override bool GetInitFinished ()
		{
				return onInitFinished;
		}
	
		protected  override void OnInitFnished ()
		{
				onInitFinished = true;
				Debug.Log ("Initialized RoomOwnUIManager");
		}

		void OnDisable ()
		{
				isActive = false;
				// Destroy takes effect at the end of the frame, so the children still exist under
				// the grid until then.
				foreach (Transform child in uiGrid.transform) {
						Destroy (child.gameObject);

				}

		}

		public void ResetScrollView ()
		{
				uiGrid.GetComponent<UIGrid> ().Reposition ();
				uiGrid.transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
		}

		public void RefreshItemActive ()
		{
			

				foreach (Transform child in uiGrid.transform) {
						RoomOwnItemUIManager childUIManager = child.GetComponent<RoomOwnItemUIManager> ();
						// Each child is expected to carry a RoomOwnItemUIManager whose SetItem
						// button has a SwitchButton.
						SwitchButton switchButton = childUIManager.uiButtons [(int)RoomOwnItemUIManager.UIButtons.SetItem].GetComponent<SwitchButton> ();
						
						int[] settingItems = SaveDataManager.ItemData.GetSettingItems ();
			    		int index = System.Array.IndexOf(settingItems, childUIManager.itemID);
						// IndexOf returns -1 when the item is in no slot. A switch still showing
						// on for such an item is slid off.
						if (index < 0 && switchButton.isOn) {
								switchButton.OnSlide();
							Debug.Log("Set Item to Slot : " +childUIManager.itemID);
						}

				}


		}
	

}
