/*
 * Shows the new-item badge whenever the saved list under itemType is non-empty, checking on Start
 * and on every later enable.
 */
using UnityEngine;

public class NoteMenuNewItemButton : MonoBehaviour {
	
	public GameObject newItemIcon ;

	public SaveDataManager.SaveKeys.eKey itemType;

	private bool initialized ;
	
	// Use this for initialization
	void Start () {

		SetNewItemBadge ();

		initialized = true;
	}


	void OnEnable(){
		// The guard skips the first OnEnable, which runs before Start, so the first check happens
		// in Start.
		if ( initialized ){
			SetNewItemBadge();
		}
	}
	
	public void SetNewItemBadge (){

		int [] newCollectedItems = SaveDataManager.CollectedData.GetCollectedData(itemType);
			
		if ( newCollectedItems.Length > 0){
			NGUITools.SetActive (newItemIcon , true);
		}else{
			NGUITools.SetActive (newItemIcon , false );
		}

	} // end of SetNewItemBadge

}
