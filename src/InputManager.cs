/*
 * Forwards a single touch in the room state to the tagged 2D collider under it, sending it an
 * OnHover message unless the static inputEnable flag is off.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	void Start () {
		Input.multiTouchEnabled = false;
	}


	public static bool inputEnable = true;
	Vector2 touchPoint;

	void Update () {

		if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room){
			if (Input.touchCount > 0) {
				touchPoint = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				OnHover();
			}
		}
	}

	
	void OnHover() {
		Collider2D col = Physics2D.OverlapPoint(touchPoint); 
		if (col && col.tag == "HoverObject" && inputEnable) {
			col.transform.SendMessage("OnHover");
		}
	}
}
