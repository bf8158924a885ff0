/*
 * Runs the note screen's tabs. The static CurrentNoteState and PreviousNoteState pick which window
 * in winows is shown and which NoteTitle fills the title label. StateChange records the previous
 * state, sets the new one, and then either swaps panels at once or fades out, swaps and fades back
 * in with input blocked. Init resets the screen to SonGrowth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoteUIManager : GameUIManager {

	public UIPanel fade; 

	public enum CurrentNoteStates
	{
		SonGrowth=0,
		SonJob=1,
		Friend=2,
		Rubbish=3,
		None = 4,
	}

	public static CurrentNoteStates CurrentNoteState ;
	public static CurrentNoteStates PreviousNoteState ;

	protected static NoteUIManager instance;
	public static NoteUIManager Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = (NoteUIManager)FindObjectOfType( typeof(NoteUIManager) ) ;
		
				if ( instance == null )
				{
					Debug.LogError ("NoteUIManager Instance Error") ;
				}	
			}
		
			return instance;
		}
	}


	/// <summary>
	/// Indexed by CurrentNoteStates; None's value of 4 sizes this for the four real tabs.
	/// </summary>
	public string[] NoteTitle = new string[(int)CurrentNoteStates.None];

	public enum UILabels 
	{
		Title=0,
		None=1,
	}
	
	public UILabel[] uiLabels = new UILabel[(int)UILabels.None];

	public Transform[] shareButtons = new Transform[2];

	public GameObject[] winows = new GameObject[(int)CurrentNoteStates.None] ;
	
	#region Initial

	public override void Init(){

		CurrentNoteState = CurrentNoteStates.SonGrowth ;
		SetTitle ();
		SetShareButton ();
		
		OnInitFnished();
		
	}
	
	public override bool GetInitFinished(){
		return onInitFinished ;
	}


	void Start () {
		Init ();
	}


	void OnEnable(){

	}
	
	protected override void OnInitFnished(){
		
		onInitFinished = true ;
		AdManager.Instance.HideIconAd();
		Debug.Log ("Initialized NoteUIManager") ;	
	}
	
	#endregion

	public static void StateChange ( CurrentNoteStates state , bool fade = true){

		// The old state is saved before it is overwritten so SwitchPanel can hide the old window;
		// switching to the same state hides and then re-shows it.
		PreviousNoteState = CurrentNoteState ;
		CurrentNoteState = state ;

		if (fade) {
				Instance.StartCoroutine ( Instance.Fade ());
		} else {
				Instance.SwitchPanel ();
		}

	}

	void SwitchPanel(){

		NGUITools.SetActive ( winows[(int)PreviousNoteState] , false );
		NGUITools.SetActive ( winows[(int)CurrentNoteState] , true );
		SetTitle ();
		SetShareButton ();

	}



	IEnumerator Fade () { 
		
		// Input stays blocked for the whole fade and is restored only after the fade-in finishes.
		InputManager.inputEnable = false;
		yield return StartCoroutine(FadeOut());

		SwitchPanel ();

		yield return StartCoroutine(FadeIn());


		InputManager.inputEnable = true ;
		
	} 




	public IEnumerator FadeOut(){
		
		fade.gameObject.SetActive (true);
		fade.alpha = 0 ;
		while (fade.alpha < 1) {
			
			// Alpha rises by 3 per second of unscaled time, so the fade-out takes about a third of
			// a second even when the game is paused.
			fade.alpha = Mathf.Clamp01( fade.alpha + RealTime.deltaTime * 3f );
			yield return null ;
			
		}
		
	}
	public IEnumerator FadeIn(){
		
		while (fade.alpha > 0) {
			
			fade.alpha = Mathf.Clamp01( fade.alpha - RealTime.deltaTime * 3f );
			yield return null ;
			
		}
		// The fade panel is deactivated once it is fully transparent.
		fade.gameObject.SetActive (false);
		
	}

	public static void SetUILabel(UILabels ui , UILabel label ){
		Instance.uiLabels[ (int) ui] = label;
	}

	private void SetTitle(){

		uiLabels[(int)UILabels.Title].text = NoteTitle[ (int) CurrentNoteState ] ;
	}

	private void SetShareButton(){

		foreach (Transform button in shareButtons ) {

			// Share buttons show for every real tab and hide only for None.
			if ( CurrentNoteState != CurrentNoteStates.None ){
				NGUITools.SetActive (button.gameObject, true);
			}else{
				NGUITools.SetActive (button.gameObject, false);
			}
		}

	}

}
