using UnityEngine;

/// <summary>
/// Hands its UILabel to NoteUIManager by enum slot.
/// </summary>
public class NoteUIRegister : MonoBehaviour {

	#region relation mangager script 

	public NoteUIManager.UILabels uiLabelName = NoteUIManager.UILabels.None ;


	#endregion

	#region initialize method

	// Use this for initialization
	void Awake () {
		
		//---------------------------------------------------------------
		// UI Label や　UI image などの管理クラスのインスタンス
		if ( uiLabelName != NoteUIManager.UILabels.None ){
			
			UILabel label = this.GetComponent< UILabel > ();
			// Goes through Instance, so a NoteUIManager must already exist in the scene.
			NoteUIManager.SetUILabel(uiLabelName , label);
		}

	} // end of Awake
	
	#endregion
	
}
