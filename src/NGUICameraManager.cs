/*
 * Sets the main camera's orthographic size to 6 once, at Start.
 */
using UnityEngine;

public class NGUICameraManager : MonoBehaviour {
	void Start(){
		Camera.main.orthographicSize = 6;
	}
}
