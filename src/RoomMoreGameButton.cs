/*
 * Finds the object tagged AdManager on Start and asks its AdManager to show the wall on click.
 */
using UnityEngine;

public class RoomMoreGameButton : MonoBehaviour {

	GameObject	adMng ;
	// Use this for initialization
	void Start () {
		adMng = GameObject.FindWithTag ("AdManager");

	}
	
	void OnClick(){

		adMng.GetComponent<AdManager> ().ShowWall ();
	}
}
