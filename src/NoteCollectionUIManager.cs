/*
 * Builds and pages through a list of note rows. Init runs on every enable. When items is empty, it
 * instantiates itemObject under uiGrid once per entry in itemAssetNames, gives each row its asset
 * name and slot index, runs the row's Init, and then repositions the grid. currentIndex is a
 * zero-based page number. NextItem, PreviousItem and SetCurrentPage change it and then refresh the
 * pager buttons and the "current / total" label.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoteCollectionUIManager : GameUIManager {

	public string[] itemAssetNames;
	public GameObject itemObject;

	public GameObject uiGrid;

	/// <summary>
	/// Zero-based page index; the page label shows it plus one.
	/// </summary>
	public int currentIndex ;

	public PagerButton nextButton;
	public PagerButton previousButton;
	public UILabel pageNum; 

	public int itemCount;

	public GameObject rubbishDetailsWindow ;

	public List<Transform> items = new List<Transform>();

	public SaveDataManager.SaveKeys.eKey newCollectedSaveKey ;

	protected static NoteCollectionUIManager instance;
	public static NoteCollectionUIManager Instance
	{
		get
		{
			if ( instance == null )
			{
				// Finds the scene's manager on first use and caches it; if none exists it logs an
				// error and returns null.
				instance = (NoteCollectionUIManager)FindObjectOfType( typeof(NoteCollectionUIManager) ) ;
			
				if ( instance == null )
				{
					Debug.LogError ("NoteCollectionUIManager Instance Error") ;
				}	
			}
			
			return instance;
		}
	}


	public override void Init(){

		int index = 0;
		// The rows destroy themselves on disable and OnDisable forgets them, so every enable builds
		// them anew, even while a same-frame re-enable still finds the old rows under the grid.
		if (items.Count == 0) {
			foreach (string name in itemAssetNames) {
				GameObject obj = NGUITools.AddChild (uiGrid, itemObject);
				NoteItemUIManager itemUI = obj.GetComponent<NoteItemUIManager> ();
				itemUI.assetName = name;
				itemUI.Init ();
				items.Add (obj.transform);
				// Row's position in itemAssetNames, counted from zero.
				obj.GetComponent<NoteItemIndex> ().indexNum = index;
				index += 1;
			}

			itemCount = items.Count;
			uiGrid.GetComponent<UIGrid> ().Reposition ();
		} 

		OnInitFnished ();

	}

	public override bool GetInitFinished(){

		// Each query also reports a note view to TrackEventManager, not just the first one.
		TrackEventManager.Instance.ShowNote (this.gameObject.name);

		return onInitFinished ;
	}
	
	
	protected override void OnInitFnished(){
		
		onInitFinished = true ;
		Debug.Log ("Initialized NoteCollectionUIManager") ;	
	}


	/// <summary>
	/// Init runs on every enable, so items is cleared on disable and rebuilt here each time.
	/// </summary>
	void OnEnable(){
		Init ();
	}

	void OnDisable(){
		items.Clear ();
	}

	void Start () {
		SetPageNum ();
		checkButtonEnable ();
		uiGrid.GetComponent<UIGrid> ().Reposition ();

	}

	protected void SetPageNum(){
		// With currentIndex 0 and itemCount 5 this shows "1 / 5".
		pageNum.text = string.Format ("{0} / {1}" , currentIndex + 1 , itemCount );
	}

	protected void checkButtonEnable(){
		// Next stays enabled only while a later page exists: with 5 items, index 3 enables it (5 >
		// 4) and index 4 disables it.
		if (itemCount > currentIndex +1) {
			nextButton.ButtonEnable (true);
		} else {
			nextButton.ButtonEnable (false);
		}

		if (currentIndex > 0) {
			previousButton.ButtonEnable (true);
		} else {
			previousButton.ButtonEnable (false);
		}
	}

	public void NextItem()
	{
		if (itemCount > currentIndex +1) {
			currentIndex++ ;
		} 

		checkButtonEnable();
		SetPageNum ();
	}

	public void PreviousItem()
	{
		if (currentIndex > 0) {
			currentIndex-- ;
		} 
		checkButtonEnable ();
		SetPageNum ();
	}

	public void SetCurrentPage(int index)
	{
		// The index is stored without range checks; the buttons and label only reflect whatever
		// value is passed.
		currentIndex = index;
		checkButtonEnable ();
		SetPageNum ();
	}
} // end of class
