/*
 * On enable in the room state, puts the son back inside the map when his position lies outside his
 * border rectangle.
 */
using UnityEngine;

public class RoomImages : MonoBehaviour {

	[SerializeField]
	private GameObject roomImages;

	public GameObject GetRoomImages(){
		return this.roomImages;
	}

	void OnEnable(){
	
		if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room) {

			//マップ外考慮
			Character character = CharacterManager.Instance.Son.GetComponent(typeof(Character)) as Character;
			Vector4 border  = character.GetBorderPosition();
			Vector3 pos = CharacterManager.Instance.Son.transform.position;
			int sonNum = 0;
			int currentState = SaveDataManager.CharacterData.GetCurrentStateID();
			if (currentState <= 8 ) {
				sonNum = currentState - 1;
			}
			// border holds x max, x min, y max, y min, and touching any edge counts as outside.
			// Example: state 3 restores son[2]'s position; states above 8 use son[0].
			if(pos.x >= border.x || pos.x <= border.y || pos.y >= border.z || pos.y <= border.w ){
				CharacterManager.Instance.Son.transform.position = CharacterManager.Instance.son[sonNum].transform.position;
			}
		}

	}
}
