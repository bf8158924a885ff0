/*
 * Holds a camera reference assigned in the inspector alongside a UIRoot.
 */
using UnityEngine;

public class UIRootManager : MonoBehaviour {

	public Camera uiCamera;

	void Awake () {
		UIRoot uiRoot = GetComponent<UIRoot>();
	}
}
