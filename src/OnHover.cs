/*
 * Logs finger hover enter and exit events on this object; every hover event also logs a marker
 * line.
 */
using UnityEngine;

public class OnHover : MonoBehaviour
{
	void OnFingerHover (FingerHoverEvent e)
	{
		// Outputs the state of the finger
		if (e.Phase == FingerHoverPhase.Enter)
			Debug.Log( e.Finger + " entered object: " + e.Selection );
		else if (e.Phase == FingerHoverPhase.Exit)
			Debug.Log( e.Finger + " exited object: " + e.Selection );
		Debug.Log("call");
	}
}
