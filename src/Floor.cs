/*
 * On a click, plays a button sound and opens the room confirm window, unless disabled, a bad
 * friend is set, or two or more rubbishes exist.
 */
using UnityEngine;

public class Floor : MonoBehaviour {

	public bool isDisable = false;

	private bool isHover = false;

	private void OnHover(){
		if (isDisable || FriendManager.isBadFriend || !Input.GetMouseButtonDown(0) || SaveDataManager.RubbishData.GetCurrentRubbishesCount() >= 2 ) {
			return;
		}
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ButtonClick);
		RoomUIManager.Instance.ShowConfirmWindow();
	}
}
