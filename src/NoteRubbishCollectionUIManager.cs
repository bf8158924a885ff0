/*
 * Subclass that lays rubbish notes out in pages of six. Init creates one rubbishContainer page per
 * six asset names under the grid, fills each page with up to six entries in two columns, and sets
 * itemCount to the page count, so the inherited pager steps through pages. OnDisable destroys
 * every page and empties items so the next enable rebuilds them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NoteRubbishCollectionUIManager : NoteCollectionUIManager {

	/// <summary>
	/// perPage sets how many entries share one page and drives both the page count and the flat
	/// index below.
	/// </summary>
	const int perPage = 6 ;
	const int row = 3 ;
	const int column = 2 ;


	public GameObject rubbishContainer ;

	public List<Transform> itemPositions = new List<Transform>();

	public Vector2 iconStartPos = new Vector2(-100f	, 210f);

	public Vector2 iconPadding = new Vector2(250f, 210f) ;

	public override void Init (){
		
		// OnDisable forgets the pages as it destroys them, so a same-frame re-enable builds anew
		// while the old pages still wait under the grid.
		if (items.Count == 0) {

			// For example, 14 names give 14 / 6 = 2.33, rounded up to 3 pages; 0 names give 0
			// pages.
			int pageCounts = Mathf.CeilToInt(itemAssetNames.Length / (float) perPage);
			
			for ( int i = 0 ; i < pageCounts ; i++){
				
				GameObject obj = NGUITools.AddChild (uiGrid , rubbishContainer);

				obj.GetComponent<NoteItemIndex> ().indexNum = i;

				int rowNum = 0;
	
				for ( int j = 0 ; j < perPage ; j++){
					
					// Flat index into itemAssetNames; the last page stops early, so with 14 names
					// page 2 holds only indices 12 and 13.
					int assetNameListIndex = i * perPage + j ;
					
					if (assetNameListIndex < itemAssetNames.Length) {
						GameObject itemObj = NGUITools.AddChild (obj , itemObject);
						
						NoteItemUIManager itemUI = itemObj.GetComponent<NoteItemUIManager> ();
						
						itemUI.assetName = itemAssetNames [assetNameListIndex];
						
						itemUI.Init ();

						// offset 
						if ( j % column == 0){
							itemObj.transform.localPosition = new Vector2(iconStartPos.x , iconStartPos.y - (iconPadding.y * rowNum));
						}else{
							itemObj.transform.localPosition = new Vector2(iconStartPos.x + (iconPadding.x) , iconStartPos.y - (iconPadding.y * rowNum));
							rowNum++;
						}
						
					} // end of if
					
				} // end of for
				
				items.Add (obj.transform);

			} // end of for
		
		
			uiGrid.GetComponent<UIGrid> ().Reposition ();

			itemCount = pageCounts;

		} // end of if items.Count == 0 
		
		OnInitFnished ();
		
	} // end of init

	void Start () {
	
		SetPageNum ();

		checkButtonEnable ();
		uiGrid.GetComponent<UIGrid> ().Reposition ();

	}

	IEnumerator RePosition(){
		yield return new WaitForEndOfFrame ();
		uiGrid.GetComponent<UIGrid> ().Reposition ();
	}


	public override bool GetInitFinished(){

		TrackEventManager.Instance.ShowNote (this.gameObject.name);
		
		return onInitFinished ;
	}
	
	
	protected override void OnInitFnished(){
		
		onInitFinished = true ;
		Debug.Log ("Initialized NoteCollectionUIManager") ;	
	}

	void OnDisable(){

		foreach (Transform item in items) {
			Destroy(item.gameObject);
		}
		items.Clear ();

		// Runs after the pages are destroyed so their assets can be released.
		Resources.UnloadUnusedAssets ();
	}
}
