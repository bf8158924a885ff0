/*
 * Manager with no setup work: Init only marks initialization finished and logs, which
 * GetInitFinished then reports.
 */
using UnityEngine;

public class GameUIManager : Manager 
{	
	public override void Init()
	{
		OnInitFnished ();
	}
	
	public override bool GetInitFinished ()
	{
		return onInitFinished;
	}	
	
	protected override void OnInitFnished()
	{
		onInitFinished = true;
		Debug.Log("Initialized GameUIManager");
	}
}
