using UnityEngine;

public class SwipePager : MonoBehaviour {

	public NoteCollectionUIManager uiMng;
	public UICenterOnChild centerOnChild;

	void OnEnable ()
	{
		// Subscribing on enable and removing on disable keeps a hidden pager from getting
		// callbacks or double handlers.
		centerOnChild.onCenter += OnCenter;
	}
	
	void OnDisable ()
	{
		centerOnChild.onCenter -= OnCenter;
	}

	void Update()
	{

	}

	//This is called by UICenterOnChild when the specified object gets centered
	public void OnCenter (GameObject item)
	{
		// Every centered item needs a NoteItemIndex component.
		uiMng.SetCurrentPage (item.GetComponent<NoteItemIndex> ().indexNum);
	}

}
