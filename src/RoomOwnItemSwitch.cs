/*
 * Turns horizontal drags on an item switch into toggles. A leftward drag switches an ON switch off
 * and a rightward drag switches an OFF switch on; each toggle slides the switch and has the parent
 * RoomOwnItemUIManager save the slot.
 */
using UnityEngine;

public class RoomOwnItemSwitch : MonoBehaviour {

	private  SwitchButton switchButton ;
	private RoomOwnItemUIManager uiMng ;
	// Use this for initialization
	void Start () {
		switchButton = GetComponent<SwitchButton> ();
		// Searches this object and its ancestors for the manager.
		uiMng = GetComponentInParent<RoomOwnItemUIManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrag(Vector2 delta){

		// Drag events under 0.5 horizontally are ignored, and a drag only moves the switch toward
		// its own direction, so repeated drags the same way do nothing.
		if ( switchButton.isOn && delta.x < -0.5f ) {
			switchButton.isOn = false ; 
			switchButton.OnSlide () ;

			Debug.Log (transform.parent.name + "Call : " + switchButton.isOn );

			uiMng.SetItemToSlot() ;
		}else if (!switchButton.isOn && delta.x > 0.5f){
			switchButton.isOn = true ; 
			switchButton.OnSlide () ;
			
			Debug.Log ( "Call : " + switchButton.isOn );

			Debug.Log (transform.parent.name + "Call : " + switchButton.isOn );

			uiMng.SetItemToSlot();

		}
	}
}
