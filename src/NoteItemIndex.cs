/*
 * Holds the zero-based slot index that a collection manager assigns when it creates a row or page.
 */
using UnityEngine;

public class NoteItemIndex : MonoBehaviour {

	public int indexNum;
}
