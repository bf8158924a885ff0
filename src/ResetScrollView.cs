/*
 * Snaps the UIScrollView on this object back to its start position each time it is enabled.
 */
using UnityEngine;

public class ResetScrollView : MonoBehaviour 
{
	void OnEnable()
	{
		GetComponent< UIScrollView > ().ResetPosition ();
	}
}
