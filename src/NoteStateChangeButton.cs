/*
 * On click, switches the note screen to the configured state, with or without a fade.
 */
using UnityEngine;

public class NoteStateChangeButton : MonoBehaviour {

	public NoteUIManager.CurrentNoteStates state ;
	public bool fade ;

	void OnClick () {
	
		NoteUIManager.StateChange (state , fade );

	}
}
