/*
 * Shows the saved clear count on a label each time the object is enabled, and hides the object
 * instead when nothing has been cleared.
 */
using UnityEngine;
using UICommon;

public class ClearCountUIManager : GameUIManager {

	public UILabel clearCount;

	protected static ClearCountUIManager instance;
	
	public static ClearCountUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (ClearCountUIManager)FindObjectOfType(typeof(ClearCountUIManager));
				if (instance == null)
				{
					Debug.LogError("ClearCountUIManager Instance Error");
				}
			}
			return instance;
		}
	}

	//init resource and screen.
	public override void Init ()
	{
		SetClearCount();
		OnInitFnished();
	}
	
	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}
	
	protected override void OnInitFnished ()
	{
		Debug.Log ("Initialized ClearCountUIManager");
		onInitFinished = true;
	}
	
	void OnEnable ()
	{
		Init ();
	}

	void SetClearCount()
	{
		int count = SaveDataManager.CharacterData.GetClearedCount();

		// A count of zero or less deactivates this object, so 0 is never displayed; the next
		// enable checks the count again.
		if (count > 0)
		{
			clearCount.text = count.ToString();
		}
		else
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
