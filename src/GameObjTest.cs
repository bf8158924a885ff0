using UnityEngine;

/// <summary>
/// On each Start, adds a new empty GameObject to the scene and logs its transform.
/// </summary>
public class GameObjTest : MonoBehaviour {


	// Use this for initialization
	void Start () {

		GameObject go = new GameObject ();
		Debug.Log ("go.transform is " + go.transform);

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
