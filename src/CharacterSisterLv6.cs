/*
 * Runs a room character who alternates between walking diagonally and sitting, and who can be sent
 * out of the room along an iTween path. The Start coroutine times the cycle with random waits.
 * MoveAround sets moveDirection and isMoving, and Update applies them through controller each
 * frame while the game is in Room, clamps the position to borderPosition and picks one of four
 * walk clips from the velocity's quadrant. The pose methods share animationState, so a Spine clip
 * restarts only when the pose actually changes. A click goes through OnHover to OnTalk, which
 * allows ShowMessage at most once per 10 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine;

public class CharacterSisterLv6 : Character {

	const int sitDownIntervalMinTime = 5;
	const int sitDownIntervalMaxTime = 15;
	const int sitDownMinTime = 2;
	const int sitDownMaxTime = 10;

	const float talkIntervalTime = 10.0f;

    /// <summary>
    /// Holds param.speed while walking and 0 after MoveStop; it only scales the heading in
    /// MoveAround.
    /// </summary>
    float moveSpeed = 0;
	int sitDownInterval = 0;
	int sitDownTime = 0;

	/// <summary>
	/// Time.time after which a click may open a message; starting at 0 lets the first click
	/// through.
	/// </summary>
	float nextTalkTime = 0;

    /// <summary>
    /// x is the right limit, y the left, z the top and w the bottom; Update clamps the position to
    /// them and GetBorderPosition returns them.
    /// </summary>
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

	/// <summary>
	/// Last pose applied; Update calls the walk methods every frame, and comparing against this
	/// keeps a clip from restarting at its first frame each time.
	/// </summary>
	AnimationState animationState;


	public IEnumerator Start()
	{
		skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();

		// Runs for the life of the object. Outside the Room state it retries the sit pose every
		// sitDownInterval seconds, which is 0 until the first Room pass, so that loop waits a
		// single frame.
		while(true) {

			if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room){
				GetIntervalTime();
				// During this wait she keeps walking on the heading from the previous MoveAround,
				// so the walk phase lasts sitDownInterval seconds.
				yield return new WaitForSeconds(sitDownInterval);

				SitDownIdle();

				yield return new WaitForSeconds(sitDownTime);
				// Cleared before MoveAround, which returns early outside Room and then leaves her
				// stopped but not sitting.
				isSitting = false;
				MoveAround();
			}else{
				SitDownIdle();
				yield return new WaitForSeconds(sitDownInterval);
			}
		}
	}

	public override void MoveAround()
	{
		if(GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Room) return;

		moveSpeed = param.speed;

		// One sign is applied to both axes, so the heading is always up-right or down-left; e.g.
		// sign 1, headingX 0.7, headingY 0.6 and speed 2 give moveDirection (1.4, 1.2).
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

		moveDirection = new Vector2(headingX*moveSpeed, headingY*moveSpeed);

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

		// Only the last exit point's position is kept; with no exit points the target stays at (0,
		// 0).
		Transform[] exitPointsTransform = RoomManager.GetExitPoints();
		foreach (Transform point in exitPointsTransform)
		{
			targetPosition = point.position;
		}

		// This offset only chooses the facing clip; iTween does the motion.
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

		// iTween moves in a straight line at 1 unit per second, then sends "OnExit" to this
		// GameObject by name, so renaming OnExit stops the exit from completing.
		iTween.MoveTo(gameObject, iTween.Hash("x", targetPosition.x, "y", targetPosition.y, "speed", 1.0f, "easeType", iTween.EaseType.linear, "oncomplete", "OnExit"));
	}

	public override void OnExit()
	{
		CharacterManager.Instance.OnExit();

		// 退室SE
		SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);

		// Deactivating last stops Update and this object's coroutines only after the manager and
		// the sound have been handled.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A click only counts while no own-room UI is open, the friend is not flagged bad and the game
	/// is in Room.
	/// </summary>
	void OnHover()
	{
		if(!RoomOwnUIManager.isActive && !FriendManager.isBadFriend && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			if(Input.GetMouseButtonDown(0))
			{
				OnTalk();
				// The punch plays on every accepted click, including those that OnTalk turns into
				// only a touch sound during the cooldown.
				iTween.PunchPosition(gameObject, iTween.Hash("y", 0.5f, "time", 1.0f, "easeType", iTween.EaseType.linear));
			}
		}
	}

	void OnTalk()
	{
		// Example: a click at 12.0 s sets nextTalkTime to 22.0, and clicks before then only play
		// the touch sound.
		if(nextTalkTime < Time.time)
		{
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

		// This list comes from the current state's data and shadows the public messagesText field.
		List<string> messagesText = state.messagesText;
		int messageID = Random.Range(0, messagesText.Count);

		NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
		CharMessageUIManager.Instance.nameText = Language.Get("ImoutoName");

		// Each entry has the form "voiceID,text": msg[0] is parsed as the voice number and msg[1]
		// is shown, so the displayed text stops at the entry's second comma.
		string[] msg = messagesText[messageID].Split(',');
		CharMessageUIManager.Instance.messageText = msg[1];
		CharMessageUIManager.Instance.Init();

		// セリフ
		SoundManager.Instance.PlayVoice(int.Parse(msg[0]));

		// The window closes after 3 seconds, well inside the 10-second cooldown, so two messages
		// from clicks cannot overlap.
		yield return new WaitForSeconds(3.0f);

		CharMessageUIManager.Instance.SetDisable();
	}

	void Update()
	{
		if(isMoving && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			controller.move(moveDirection * Time.deltaTime);

			Vector3 pos = transform.position;

		    // Each limit that is reached or crossed passes (-1, 1) for x or (1, -1) for y to
		    // ChangeDirection and puts that coordinate back on the limit; a corner triggers two
		    // calls.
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

			// Facing follows the velocity the controller actually produced: x >= 0 faces right and
			// y >= 0 picks a back clip, so zero counts as right and back.
			if(controller.velocity.x >= 0.0f)
			{
				// 上
				if(controller.velocity.y >= 0.0f)
				{
					SetRightBackAnim();
				}
				// 下
				else
				{
					SetRightFrontAnim();
				}
			}
			else if(controller.velocity.x < 0.0f)
			{
				// 上
				if(controller.velocity.y >= 0.0f)
				{
					SetLeftBackAnim();
				}
				else
				{
					SetLeftFrontAnim();
				}
			}
		}

		if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.LevelUp)
		{
			// Runs every frame in LevelUp, holding her still until the state changes.
			MoveStop();
		}
	}

	void GetIntervalTime()
	{
		// Integer Random.Range excludes the maximum, so the interval is 5 to 14 seconds and the
		// sit lasts 2 to 9 seconds.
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
				// All four walk methods play the "WalkLeft" clip; the front ones run it at 0.75
				// speed and the back ones at 1.0.
				skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 0.75f;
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
				// An x scale of -1 mirrors the left-facing clip so that it faces right.
				transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 0.75f;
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
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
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
				transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
				skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
			}
			animationState = AnimationState.WalkBackRight;
		}
	}

	// 座る動き
	void SitDown()
	{
		if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
		{
			MoveStop();
			isSitting = true;

			if(skeletonAnimation != null)
			{
				if(animationState != AnimationState.Sitdown)
				{
					//アニメーションのリセット
					Reset();
					transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					skeletonAnimation.state.SetAnimation(0, "Sitdown", false);
					skeletonAnimation.loop = false;
					skeletonAnimation.timeScale = 1.0f;
				}
				animationState = AnimationState.Sitdown;
			}
		}
	}

	public void SitDownIdle()
	{
		if(skeletonAnimation != null)
		{
			// Stopping first clears isMoving, so Update no longer moves her while the sitting clip
			// loops.
			MoveStop();
			isSitting = true;

			if(animationState != AnimationState.SitdownIdle)
			{
				//アニメーションのリセット
				Reset();
				transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				skeletonAnimation.state.SetAnimation(0, "SitdownIdle", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
			}
			animationState = AnimationState.SitdownIdle;
		}
	}

	void StandFront()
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
				skeletonAnimation.state.SetAnimation(0, "StandFrontLeft", true);
				skeletonAnimation.loop = true;
				skeletonAnimation.timeScale = 1.0f;
			}
			animationState = AnimationState.StandFrontLeft;
		}
	}

	public override Vector4 GetBorderPosition()
	{
		// These are the same limits that Update clamps to.
		return borderPosition;
	}

	private void Reset(){
		// Returning to the setup pose clears bone changes left by the previous clip, since the new
		// clip does not key every bone.
		skeletonAnimation.skeleton.SetToSetupPose();
	}
}
