/*
 * Drives a visitor that talks, then leaves. Start loads messagesText into the shared multi-message
 * window and subscribes GetOut to its finished event, which OnDestroy removes. GetOut moves the
 * object to an exit point, and OnExit restores menus and input, clears the bad-friend flag and
 * destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterOther : Character
{
	int tapCount;
	public int getOutTapNumber;
	public GameObject pointIcon;
	
	GameObject icon;
	
	public List<string> messagesText;

	// Use this for initialization
	void Start () {
		ShowMessages();
		MultiMessageUIManager.Instance.onMessageFinished += GetOut;
	}

	void OnDestroy()
	{
		MultiMessageUIManager.Instance.onMessageFinished -= GetOut;
	}
	
	public override void MoveAround()
	{

	}
	
	public override void GetOut()
	{
		animator.SetTrigger("GetOut");
		
		Vector3 exitPos = Vector3.zero;
		var exitPoints = RoomManager.GetExitPoints();
		foreach(var exitPoint in exitPoints)
		{
			// Each pass overwrites exitPos, so the last exit point is used; with none, the target
			// stays at the origin.
			exitPos = exitPoint.position;
		}
		// "oncomplete" makes iTween call OnExit when the 1.5-second move ends.
		iTween.MoveTo(gameObject, iTween.Hash("x", exitPos.x, "y", exitPos.y, "time", 1.5f, "easeType", iTween.EaseType.linear, "oncomplete", "OnExit"));
	}
	
	public override void MoveStop()
	{

	}
	
	public override void OnExit()
	{	
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);
		
		FriendManager.isBadFriend = false;
		
		RoomUIManager.SetAllMenuButtonActive(true);
		RoomUIManager.Instance.SetFriendButton();
		InputManager.inputEnable = true;

		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void OnHover()
	{
	}
	
	public void ShowMessages()
	{
		if (!GameStateManager.Instance.multiMessageWindow.gameObject.activeInHierarchy) {
			NGUITools.SetActive(GameStateManager.Instance.multiMessageWindow.gameObject, true);
		}
		
		// Menus and input stay off until OnExit turns them back on.
		RoomUIManager.SetAllMenuButtonActive(false);
		InputManager.inputEnable = false;
		MultiMessageUIManager.Instance.currentMessageID = 0;
		MultiMessageUIManager.Instance.messages = messagesText;
		MultiMessageUIManager.Instance.btnDisable = true;
		MultiMessageUIManager.Instance.Init();
		MultiMessageUIManager.Instance.NextMessage();
	}
	
	public override Vector4 GetBorderPosition()
	{
		return Vector4.zero;
	}
}
