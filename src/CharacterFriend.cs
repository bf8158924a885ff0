/*
 * Controls a visiting character in the "Game" scene. Start gives a bad friend a life bar and other
 * friends a point icon. OnHover counts each mouse-down tap, draining the bar or punching the
 * character. When the count reaches getOutTapNumber, menus and input are switched off and the
 * visitor either leaves via GetOut or passes the tap to its icon. OnExit later pays bad-friend
 * bonus coins, tells FriendManager, opens the door and destroys the object.
 */
using UnityEngine;

public class CharacterFriend : Character
{	
	int tapCount;
	public int getOutTapNumber;
	public GameObject pointIcon;
	
	GameObject icon;
	GameObject lifeBar;
	UIProgressBar lifeBarGauge;
	
	public string[] messagesText;
	
	public Vector3[] miniGamePositions;

	// Use this for initialization
	void Start () {
		skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();

		Debug.Log("Application.loadedLevelName : " + Application.loadedLevelName);
		if (FriendManager.isBadFriend && Application.loadedLevelName == "Game")
		{
			lifeBar = RoomUIManager.Instance.AddBadFriendLifeBar();
			lifeBarGauge = lifeBar.GetComponent<UIProgressBar>();
			lifeBarGauge.value = 1.0f;
			
			GameObject uiRoot = GameObject.FindWithTag("UIRoot");
			var cam = uiRoot.GetComponent<UIRootManager>().uiCamera;

			animator = transform.parent.parent.GetComponent<Animator>();
	
			var bc2d = collider2D as BoxCollider2D;
			// The head point is the collider's height plus 0.25 above the transform. It goes to
			// screen space through the main camera and back to world space through the UI camera,
			// so the bar sits over the character on the UI layer.
			Vector2 pos = Camera.main.WorldToScreenPoint(new Vector3(transform.position.x, transform.position.y + bc2d.size.y + 0.25f, 0));
			lifeBar.transform.position = cam.ScreenToWorldPoint(pos);
		}
		if (!FriendManager.isBadFriend && pointIcon != null && Application.loadedLevelName == "Game")
		{
			skeletonAnimation.state.SetAnimation(0, "Idle", true);
				 
			icon = Instantiate(pointIcon) as GameObject;
			icon.transform.parent = transform;
			icon.SetActive(true);
			iTween.ScaleTo(icon, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f));

			var bc2d = collider2D as BoxCollider2D;
			// The icon's tween runs from 0.25 above the collider height down to that height.
			icon.GetComponent<TweenPosition>().from = new Vector3(0, bc2d.size.y + 0.25f, 0);
			icon.GetComponent<TweenPosition>().to = new Vector3(0, bc2d.size.y, 0);
			icon.GetComponent<PointIcon>().Init();
		}
	}
	
	public override void MoveAround()
	{

	}
	
	public override void GetOut()
	{
		isGetOut = true;
		
		skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
		skeletonAnimation.state.SetAnimation(0, "BackWalk", true);
		
		SaveDataManager.CommonData.SetComingFriend(0);
	}
	
	public override void MoveStop()
	{

	}
	
	public override void OnExit()
	{
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);
		
		if (FriendManager.isBadFriend) {
			SaveDataManager.CommonData.SetBonusCoins(5);
			RoomManager.Instance.GenerateBonus();
		}
		
		FriendManager.Instance.OnExit();
		
		RoomManager.DoorOpen();
		
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void OnHover()
	{
		if (!isGetOut && Input.GetMouseButtonDown(0))
		{
			if (Application.loadedLevelName == "Game")
			{
				tapCount++;
				if (FriendManager.isBadFriend)
				{
					lifeBarGauge.alpha = 1.0f;
					// The bar drains linearly with taps: with getOutTapNumber 4, two taps leave 1
					// - 2/4 = 0.5.
					lifeBarGauge.value = 1.0f - (float)tapCount / (float)getOutTapNumber;
					animator.SetTrigger("Hit");
					SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.AttackBadFriend);
				}
				else
				{
					iTween.PunchPosition(gameObject, iTween.Hash("y", 0.5f, "time", 1.0f, "easeType", iTween.EaseType.linear));
				}
				if (tapCount >= getOutTapNumber)
				{
					// On the final tap, a non-bad friend with an icon hands the tap to that icon;
					// otherwise the life bar is removed and the character starts leaving.
					if (!FriendManager.isBadFriend && pointIcon != null)
					{
						icon.GetComponent<PointIcon>().OnHover();
					}
					else
					{
						NGUITools.Destroy(lifeBar);
						GetOut();
					}
					RoomUIManager.SetAllMenuButtonActive(false);
					InputManager.inputEnable = false;
				}
			}
		}
	}
	
	public override Vector4 GetBorderPosition()
	{
		return Vector4.zero;
	}
	
	void Update()
	{
		MoveToDoorByFrame();
	}
}
