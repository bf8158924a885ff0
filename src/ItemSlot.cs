/*
 * On a click, plays a button sound, opens the owned-item window for itemSlotId and shows the
 * tutorial finger; disabled slots and bad friends ignore clicks.
 */
using UnityEngine;

public class ItemSlot : MonoBehaviour {

	public int itemSlotId = 0;
	public bool isDisable = false;
	
	private bool isHover = false;

	private void OnHover(){
		if (isDisable || FriendManager.isBadFriend || !Input.GetMouseButtonDown(0) ) {
			return;
		}
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ButtonClick);
		//set itemID
		RoomUIManager.Instance.ShowOwnItemWindow(itemSlotId);
		TutorialWindowUIManager.Instance.ShowFingerIconOnItemSlot(true);
	}
}
