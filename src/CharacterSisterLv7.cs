/*
 * Runs a character who stays around initPosition and cycles through fixed poses (lying, sitting,
 * and walk clips played in place) instead of roaming. The Start coroutine drives the cycle while
 * the game is in Room. Each pose method may snap the position, swaps the Spine clip and resizes
 * the BoxCollider2D, and animationState keeps repeated calls from restarting a clip. Update moves
 * and clamps her only when isMoving is set, which in this class happens through MoveAround or
 * GetOut. Clicks reach OnTalk and a rate-limited, voiced random line, and GetOut walks her to an
 * exit with iTween before OnExit deactivates her.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class CharacterSisterLv7 : Character {

	/// <summary>
	/// All four bounds are 10, and integer Random.Range returns the minimum when it equals the
	/// maximum, so every wait drawn from them is 10 seconds.
	/// </summary>
	const int sitDownIntervalMinTime = 10;
	const int sitDownIntervalMaxTime = 10;
	const int sitDownMinTime = 10;
	const int sitDownMaxTime = 10;

	const float talkIntervalTime = 10.0f;

    float moveSpeed = 0;
	int sitDownInterval = 0;
	int sitDownTime = 0;

	float nextTalkTime = 0;

    public Vector4 borderPosition;
	public string[] messagesText;

	enum AnimationState {
	    Sitdown = 0,
	    SitdownFinished,
	    SitdownIdle,
	    StandFrontLeft,
	    WalkBackLeft,
	    WalkLeft,
	    WalkBackRight,
	    WalkRight,
	}

	AnimationState animationState;
	/// <summary>
	/// Point that the lying, sitting and back-walk poses snap to; Start also places
	/// CharacterManager.Instance.Son there.
	/// </summary>
	public Vector3 initPosition;
	/// <summary>
	/// Cached in Start; pose methods that resize it need Start to have run first.
	/// </summary>
	private BoxCollider2D col;


	public IEnumerator Start()
	{
		skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();

		col = GetComponent<BoxCollider2D>();


		//スタート位置に設定する
		CharacterManager.Instance.Son.transform.position = initPosition;
		while(true) {

			if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room){
				// Run first so the waits below use 10 rather than the initial 0; one pass of Lie,
				// SitDownIdle, Lie, left walk, Lie and right walk takes 60 seconds.
				GetIntervalTime();
				Lie();
				yield return new WaitForSeconds(sitDownTime);
				SitDownIdle();
				yield return new WaitForSeconds(10);
				Lie();
				yield return new WaitForSeconds(sitDownTime);

				// The walk poses leave isMoving false, so the clip plays without Update moving
				// her.
				SetLeftFrontAnim();
				yield return new WaitForSeconds(sitDownTime);

				Lie();
				yield return new WaitForSeconds(sitDownTime);

				SetRightFrontAnim();
				yield return new WaitForSeconds(sitDownTime);
			}else{
				// Until the first Room pass sitDownInterval is 0, so this re-applies the sitting
				// pose each frame, and the animationState check keeps the clip running.
				SitDownIdle();
				yield return new WaitForSeconds(sitDownInterval);
			}
		}
	}

	public override void MoveAround()
	{
		if(GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Room) return;

		moveSpeed = param.speed;

		int plusOrMinus = Random.Range(0, 100);
		if(plusOrMinus < 50){
			plusOrMinus = -1;
		}else{
			plusOrMinus = 1;
		}

		float headingX = Random.Range(0.5f, 1.0f);
		headingX *= plusOrMinus;

		float headingY = Random.Range(0.5f, 1.0f);
		headingY *= plusOrMinus;

		// Horizontal only; headingY is computed but not used.
		moveDirection = new Vector2(headingX*moveSpeed, 0f);

		isMoving = true;
	}

	public override void MoveStop(){
		moveSpeed = 0;
		controller.velocity = Vector2.zero;
		isMoving = false;
	}

	public override void GetOut()
	{
		isSitting = false;
		isMoving = true;
		animator.speed = 1.0f;

		Vector2 targetPosition = new Vector2(0.0f, 0.0f);

		Transform[] exitPointsTransform = RoomManager.GetExitPoints();
		foreach (Transform point in exitPointsTransform)
		{
			// Only the last exit point is kept; with no points the target is (0, 0).
			targetPosition = point.position;
		}

		// The offset is taken before a back pose can snap her to initPosition, so the facing comes
		// from the spot before the snap, while iTween starts from wherever the pose left her.
		moveDirection = targetPosition - (Vector2)transform.position;

		// キャラクターの向いている方向(左(加算)右(減算)で方向処理しているのだが)
		if(moveDirection.x >= 0.0f)
		{
			// 上
			if(moveDirection.y >= 0.0f)
			{
				SetRightBackAnim();
			}
			// 下
			else
			{
				SetRightFrontAnim();
			}
		}
		else if(moveDirection.x < 0.0f)
		{
			// 上
			if(moveDirection.y >= 0.0f)
			{
				SetLeftBackAnim();
			}
			else
			{
				SetLeftFrontAnim();
			}
		}

		// At the end iTween sends "OnExit" to this GameObject by name.
		iTween.MoveTo(gameObject, iTween.Hash("x", targetPosition.x, "y", targetPosition.y, "speed", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "OnExit"));
	}

	public override void OnExit()
	{
		CharacterManager.Instance.OnExit();

		// 退室SE
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);

		gameObject.SetActive(false);
	}

	void OnHover()
	{
		if(!RoomOwnUIManager.isActive && !FriendManager.isBadFriend && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			if(Input.GetMouseButtonDown(0))
			{
				OnTalk();
				iTween.PunchPosition(gameObject, iTween.Hash("y", 0.5f, "time", 1.0f, "easeType", iTween.EaseType.linear));
			}
		}
	}

	void OnTalk()
	{
		if(nextTalkTime < Time.time)
		{
			// A click at 12.0 s blocks messages until 22.0 s and plays only the touch sound before
			// then.
			nextTalkTime = Time.time + talkIntervalTime;

			StartCoroutine(ShowMessage());
		}
		else
		{
			// ボタンSE
			SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.TouchSon);
		}
	}

	// メッセージ表示
	IEnumerator ShowMessage()
	{
		// メッセージ表示
		int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();

		State state = GameDataManager.CharacterData.GetState(currentStateID);

		List<string> messagesText = state.messagesText;
		int messageID = Random.Range(0, messagesText.Count);

		NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
		CharMessageUIManager.Instance.nameText = Language.Get("ImoutoName");

		// Entries are "voiceID,text"; msg[0] selects the voice and msg[1] is displayed.
		string[] msg = messagesText[messageID].Split(',');
		CharMessageUIManager.Instance.messageText = msg[1];
		CharMessageUIManager.Instance.Init();

		// セリフ
		SoundManager.Instance.PlayVoice(int.Parse(msg[0]));

		yield return new WaitForSeconds(3.0f);

		CharMessageUIManager.Instance.SetDisable();
	}

	void Update()
	{
		if(isMoving && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			controller.move(moveDirection * Time.deltaTime);

			Vector3 pos = transform.position;

		    // These are the same clamps as in CharacterSisterLv6, but no walk clip is chosen
		    // afterwards, so the clip from the last pose keeps playing while she slides.
		    if (pos.x >= borderPosition.x)
		    {
				ChangeDirection(new Vector2(-1, 1));
		        transform.position = new Vector2(borderPosition.x, pos.y);
		    }
		    if (pos.x <= borderPosition.y)
		    {
				ChangeDirection(new Vector2(-1, 1));
		        transform.position = new Vector2(borderPosition.y, pos.y);
		    }
		    if (pos.y >= borderPosition.z)
		    {
				ChangeDirection(new Vector2(1, -1));
		        transform.position = new Vector2(pos.x, borderPosition.z);
		    }
		    if (pos.y <= borderPosition.w)
		    {
				ChangeDirection(new Vector2(1, -1));
		        transform.position = new Vector2(pos.x, borderPosition.w);
		    }
		}

		if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.LevelUp)
		{
			// Held every frame in LevelUp until the state changes.
			MoveStop();
		}
	}

	void GetIntervalTime()
	{
		sitDownInterval = Random.Range(sitDownIntervalMinTime, sitDownIntervalMaxTime);
		sitDownTime = Random.Range(sitDownMinTime, sitDownMaxTime);
	}

	// Animation 左前
	void SetLeftFrontAnim()
	{
		if(skeletonAnimation != null)
		{
			if(animationState != AnimationState.WalkLeft)
			{
				//アニメーションのリセット
				Reset();
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				skeletonAnimation.state.SetAnimation(0, "MoveLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
				// The collider is set per pose: left walk at (-1.8, -0.2) sized 1.5 by 1.8, right
				// walk at (-0.6, -1.3) sized 1.5 by 1.5, sitting at (0.3, 1.5) sized 1.5 by 3,
				// lying at (-1, -0.2) sized 1.5 by 2.
				col.center = new Vector2(-1.8f, -0.2f);
				col.size = new Vector2(1.5f, 1.8f);
			}
			animationState = AnimationState.WalkLeft;
		}
	}

	// Animation 右前
	void SetRightFrontAnim()
	{
		if(skeletonAnimation != null)
		{
			if(animationState != AnimationState.WalkRight)
			{
				//アニメーションのリセット
				Reset();
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				// The right walk jumps to x 0, y -0.9 and keeps z, rather than going to
				// initPosition.
				transform.position = new Vector3(0f, -0.9f, transform.position.z);
				skeletonAnimation.state.SetAnimation(0, "MoveRight", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
				col.center = new Vector2(-0.6f, -1.3f);
				col.size = new Vector2(1.5f, 1.5f);
			}
			animationState = AnimationState.WalkRight;
		}
	}

	// Animation 左奥
	void SetLeftBackAnim()
	{
		if(skeletonAnimation != null)
		{
			if(animationState != AnimationState.WalkBackLeft)
			{
				//アニメーションのリセット
				Reset();
				// This mirrors the left clip and, like the right back walk, leaves the collider as
				// the previous pose set it.
				transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				transform.position = initPosition;
				skeletonAnimation.state.SetAnimation(0, "MoveLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
			}
			animationState = AnimationState.WalkBackLeft;
		}
	}

	// Animation 右奥
	void SetRightBackAnim()
	{
		if(skeletonAnimation != null)
		{
			if(animationState != AnimationState.WalkBackRight)
			{
				//アニメーションのリセット
				Reset();
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				transform.position = initPosition;
				skeletonAnimation.state.SetAnimation(0, "MoveRight", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
			}
			animationState = AnimationState.WalkBackRight;
		}
	}

	public void SitDownIdle()
	{
		if(skeletonAnimation != null)
		{
			MoveStop();
			isSitting = true;

			if(animationState != AnimationState.SitdownIdle)
			{
				//アニメーションのリセット
				Reset();
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				transform.position = initPosition;
				skeletonAnimation.state.SetAnimation(0, "SitdownIdle", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
				col.center = new Vector2(0.3f, 1.5f);
				col.size = new Vector2(1.5f, 3f);
			}
			animationState = AnimationState.SitdownIdle;
		}
	}

	void Lie()
	{
		if(skeletonAnimation != null)
		{
			MoveStop();
			isSitting = true;

			// Lie records StandFrontLeft as its state, so that value is what keeps LieLeft from
			// replaying.
			if(animationState != AnimationState.StandFrontLeft)
			{
				//アニメーションのリセット
				Reset();
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				transform.position = initPosition;
				skeletonAnimation.state.SetAnimation(0, "LieLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
				col.center = new Vector2(-1f, -0.2f);
				col.size = new Vector2(1.5f, 2);
			}
			animationState = AnimationState.StandFrontLeft;
		}
	}

	public override Vector4 GetBorderPosition()
	{
		// These are the limits Update clamps to.
		return borderPosition;
	}

	private void Reset(){
		// Returns to the setup pose so that bones moved by the previous clip do not carry into the
		// new one.
		skeletonAnimation.skeleton.SetToSetupPose();
	}
}
