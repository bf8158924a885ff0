/*
 * Drives a room character that alternates random pauses (standing facing front or sitting) with
 * random diagonal walks. Update moves the character by moveDirection, keeps it inside
 * borderPosition and picks a walk clip from the controller's velocity. Clicks show a random voiced
 * line with a cooldown, but not while RoomOwnUIManager is active or FriendManager.isBadFriend is
 * set. Every pose setter checks animationState to avoid restarting clips; OnAnimationEnd marks a
 * finished sit so it can be replayed. GetOut tweens the character to an exit, and OnExit then
 * notifies CharacterManager, plays a door sound and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSisterLv4 : Character
{
    //アニメステート
    private enum AnimationState
    {
        Sitdown,
        SitdownFinished,
        SitdownIdle,
        StandFrontLeft,
        StandBackLeft,
        WalkBackLeft,
        WalkLeft,
        WalkBackRight,
        WalkRight
    }

    /// <summary>
    /// The int Random.Range excludes the maximum: pauses last 5 to 14 seconds, poses 2 to 9
    /// seconds.
    /// </summary>
    private const int sitDownIntervalMinTime = 5;
    private const int sitDownIntervalMaxTime = 15;
    private const int sitDownMinTime = 2;
    private const int sitDownMaxTime = 10;
    /// <summary>
    /// Seconds that must pass before another line is spoken; earlier clicks only play a touch
    /// sound.
    /// </summary>
    private const float talkIntervalTime = 10f;

    private float moveSpeed;
    /// <summary>
    /// Filled in by GetIntervalTime; it is 0 until the first Room pass.
    /// </summary>
    private int sitDownInterval;
    private int sitDownTime;

    /// <summary>
    /// Starts at 0, so the first click after start-up talks.
    /// </summary>
    private float nextTalkTime;

    /// <summary>
    /// Edges checked by Update: x is right, y is left, z is top and w is bottom.
    /// </summary>
    public Vector4 borderPosition;
    public string[] messagesText;

    private AnimationState animationState;

    /// <summary>
    /// Coroutine loop for the object's lifetime. A Room pass waits sitDownInterval, holds a pose
    /// for sitDownTime, clears isSitting, then walks until the next pose call stops it.
    /// </summary>
    public IEnumerator Start()
    {
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        while (true)
        {
            switch (GameStateManager.CurrentGameState)
            {
                case GameStateManager.CurrentGameStates.Room:
                    GetIntervalTime();
                    yield return new WaitForSeconds(sitDownInterval);
                    // Even split: a roll of 0.5 or above stands facing front and a lower roll
                    // sits; there is no back-facing pause here.
                    if (Random.Range(0f, 1f) >= 0.5f)
                    {
                        StandFront();
                    }
                    else
                    {
                        SitDown();
                    }
                    yield return new WaitForSeconds(sitDownTime);
                    // The pose setters set isSitting, so it is reset here before the walk starts.
                    isSitting = false;
                    MoveAround();
                    break;
                // Outside Room the character stands facing front. With sitDownInterval still 0
                // before any Room pass, this branch runs about once a frame.
                default:
                    StandFront();
                    yield return new WaitForSeconds(sitDownInterval);
                    break;
            }

        }
    }

    /// <summary>
    /// One sign is used for both axes, so walks go only up-right or down-left, at 0.5 to 1 times
    /// param.speed per axis. For example, sign 1 with factors 0.5 and 0.9 at speed 2 gives (1,
    /// 1.8).
    /// </summary>
    public override void MoveAround()
    {
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            moveSpeed = param.speed;
            int sign = Random.Range(0, 100);
            if (sign < 50)
            {
                sign = -1;
            }
            else
            {
                sign = 1;
            }
            float horizonalMoveVecPow = Random.Range(0.5f, 1f);
            horizonalMoveVecPow *= sign;
            float verticalMoveVecPow = Random.Range(0.5f, 1f);
            verticalMoveVecPow *= sign;

            moveDirection = new Vector2(horizonalMoveVecPow * moveSpeed, verticalMoveVecPow * moveSpeed);
            isMoving = true;
        }
    }

    /// <summary>
    /// Once isMoving is false, Update no longer calls controller.move; MoveAround restarts
    /// movement.
    /// </summary>
    public override void MoveStop()
    {
        moveSpeed = 0f;
        controller.velocity = Vector2.zero;
        isMoving = false;
    }

    public override void GetOut()
    {
        isSitting = false;
        isMoving = true;
        animator.speed = 1.0f;
        Vector3 destination = Vector3.zero;
        // Only the last exit point counts; with no exits, destination stays at the world origin.
        Transform[] exitPos = RoomManager.GetExitPoints();
        foreach (Transform exit in exitPos)
        {
            destination = exit.position;
        }

        moveDirection = destination - transform.position;

        // The clip is picked once from the direction to the exit; zero components count as right
        // or back.
        if (moveDirection.x >= 0f)
        {
            if (moveDirection.y >= 0f)
            {
                SetRightBackAnim();
            }
            else
            {
                SetRightFrontAnim();
            }
        }
        else if (moveDirection.x < 0f)
        {
            if (moveDirection.y >= 0f)
            {
                SetLeftBackAnim();
            }
            else
            {
                SetLeftFrontAnim();
            }
        }

        // iTween moves the object at speed 1 and calls OnExit by name on this GameObject once it
        // arrives.
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", destination.x,
                "y", destination.y,
                "speed", 1f,
                "easeType", iTween.EaseType.linear,
                "oncomplete", "OnExit"
                ));
    }

    /// <summary>
    /// Deactivating the object also ends its coroutines, including the Start loop.
    /// </summary>
    public override void OnExit()
    {
        CharacterManager.Instance.OnExit();
        SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Besides the Room and UI checks, clicks are ignored while FriendManager.isBadFriend is set. A
    /// left click pressed this frame talks and gives a one-second vertical punch of 0.5.
    /// </summary>
    private void OnHover()
    {
        if(!RoomOwnUIManager.isActive && !FriendManager.isBadFriend)
        {
            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    OnTalk();
                    iTween.PunchPosition(gameObject,
                      iTween.Hash(
                      "y", 0.5f,
                      "time", 1f,
                      "easeType", iTween.EaseType.linear));
                }
            }
        }

    }

    private void OnTalk()
    {
        // Example: talking at 20 s sets nextTalkTime to 30. A click at 25 s only plays the touch
        // sound; a click at 31 s talks.
        if (nextTalkTime < Time.time)
        {
            nextTalkTime = Time.time + talkIntervalTime;
            StartCoroutine(ShowMessage());
        }
        else
        {
            SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.TouchSon);
        }
    }

    /// <summary>
    /// Entries use the form "voiceId,text": msg[0] must parse as an int for PlayVoice and msg[1]
    /// becomes the displayed line.
    /// </summary>
    IEnumerator ShowMessage()
    {
        int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
        State state = GameDataManager.CharacterData.GetState(currentStateID);
        List<string> messagesText = state.messagesText;
        // The upper bound is exclusive, so the index is always inside a non-empty list.
        int messageID = Random.Range(0, messagesText.Count);
        NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
        CharMessageUIManager.Instance.nameText = Language.Get("ImoutoName");
        string[] msg = messagesText[messageID].Split(',');
        CharMessageUIManager.Instance.messageText = msg[1];
        CharMessageUIManager.Instance.Init();
        SoundManager.Instance.PlayVoice(int.Parse(msg[0]));

        // Closes the window after 3 s. The 10 s cooldown means no other ShowMessage can be running
        // by then.
        yield return new WaitForSeconds(3f);
        CharMessageUIManager.Instance.SetDisable();
    }

    void Update()
    {
        if (isMoving)
        {
            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
            {
                // The character moves through the controller; the new position is then read back
                // and checked against the edges.
                controller.move(moveDirection * Time.deltaTime);
                Vector3 currentPos = transform.position;
                // At the right or left edge, (-1, 1) goes to ChangeDirection and x is snapped back
                // onto that edge.
                if (currentPos.x >= borderPosition.x)
                {
                    ChangeDirection(new Vector2(-1f, 1f));
                    transform.position = new Vector2(borderPosition.x, currentPos.y);
                }
                if (currentPos.x <= borderPosition.y)
                {
                    ChangeDirection(new Vector2(-1f, 1f));
                    transform.position = new Vector2(borderPosition.y, currentPos.y);
                }
                // At the top or bottom edge, (1, -1) goes to ChangeDirection and y is snapped.
                // Reading transform.position.x keeps any x snap made above.
                if (currentPos.y >= borderPosition.z)
                {
                    ChangeDirection(new Vector2(1f, -1f));
                    transform.position = new Vector2(transform.position.x, borderPosition.z);
                }
                if (currentPos.y <= borderPosition.w)
                {
                    ChangeDirection(new Vector2(1f, -1f));
                    transform.position = new Vector2(transform.position.x, borderPosition.w);
                }

                // The clip follows the controller's velocity, with zeros counting as right and
                // back. Repeats are skipped inside the setters, so this per-frame call keeps the
                // current clip running.
                if (controller.velocity.x >= 0f)
                {
                    if (controller.velocity.y >= 0f)
                    {
                        SetRightBackAnim();
                    }
                    else
                    {
                        SetRightFrontAnim();
                    }
                }
                else if (controller.velocity.x < 0f)
                {
                    if (controller.velocity.y >= 0f)
                    {
                        SetLeftBackAnim();
                    }
                    else
                    {
                        SetLeftFrontAnim();
                    }
                }

            }
        }
        // Runs every frame whether or not the character is moving, so nothing moves during
        // LevelUp.
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.LevelUp)
        {
            MoveStop();
        }
    }

    private void GetIntervalTime()
    {
        sitDownInterval = Random.Range(sitDownIntervalMinTime, sitDownIntervalMaxTime);
        sitDownTime = Random.Range(sitDownMinTime, sitDownMaxTime);
    }


    /// <summary>
    /// Front walk setters skip a repeated state, reset to the setup pose, set the scale and loop
    /// WalkLeft on track 0 at 0.75 speed.
    /// </summary>
    private void SetLeftFrontAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkLeft)
            {
                Reset();
                transform.localScale = new Vector3(1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
                animationState = AnimationState.WalkLeft;
            }
        }
    }

    /// <summary>
    /// Walking right mirrors WalkLeft with localScale.x = -1.
    /// </summary>
    private void SetRightFrontAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkRight)
            {
                Reset();
                transform.localScale = new Vector3(-1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
                animationState = AnimationState.WalkRight;
            }
        }
    }

    /// <summary>
    /// Walking back-left mirrors the WalkBackRight clip and, unlike the front walks, plays it at
    /// normal speed.
    /// </summary>
    private void SetLeftBackAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkBackLeft)
            {
                Reset();
                transform.localScale = new Vector3(-1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "WalkBackRight", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
                animationState = AnimationState.WalkBackLeft;
            }
        }
    }

    /// <summary>
    /// Walking back-right plays WalkBackRight unmirrored at normal speed.
    /// </summary>
    private void SetRightBackAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkBackRight)
            {
                Reset();
                transform.localScale = new Vector3(1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "WalkBackRight", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
                animationState = AnimationState.WalkBackRight;
            }
        }
    }

    /// <summary>
    /// Works only in Room. It stops movement and plays Sitdown once without looping; further calls
    /// are skipped until OnAnimationEnd records SitdownFinished.
    /// </summary>
    private void SitDown()
    {
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            MoveStop();
            isSitting = true;
            if (skeletonAnimation != null)
            {
                if (animationState != AnimationState.Sitdown)
                {
                    Reset();
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    skeletonAnimation.state.SetAnimation(0, "Sitdown", false);
                    skeletonAnimation.loop = false;
                    skeletonAnimation.timeScale = 1f;
                    animationState = AnimationState.Sitdown;
                }
            }
        }
    }

    /// <summary>
    /// Public looping seated idle that works in any game state.
    /// </summary>
    public void SitDownIdle()
    {
        if (skeletonAnimation != null)
        {
            MoveStop();
            isSitting = true;
            if (animationState != AnimationState.SitdownIdle)
            {
                Reset();
                transform.localScale = new Vector3(1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "SitdownIdle", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
                animationState = AnimationState.SitdownIdle;
            }
        }
    }

    /// <summary>
    /// This standing pose sets isSitting as well, so it counts as a pause wherever that flag is
    /// read.
    /// </summary>
    private void StandFront()
    {
        if (skeletonAnimation != null)
        {
            MoveStop();
            isSitting = true;
            if (animationState != AnimationState.StandFrontLeft)
            {
                Reset();
                transform.localScale = new Vector3(1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "StandFrontLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
                animationState = AnimationState.StandFrontLeft;
            }
        }
    }

    /// <summary>
    /// Plays the StandBackRight clip unmirrored, while the recorded state is StandBackLeft.
    /// </summary>
    private void StandBack()
    {
        if (skeletonAnimation != null)
        {
            MoveStop();
            isSitting = true;
            if (animationState != AnimationState.StandBackLeft)
            {
                Reset();
                transform.localScale = new Vector3(1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "StandBackRight", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
                animationState = AnimationState.StandBackLeft;
            }
        }
    }

    /// <summary>
    /// Returns the same limits that Update clamps against.
    /// </summary>
    public override Vector4 GetBorderPosition()
    {
        return borderPosition;
    }

    /// <summary>
    /// Returns the skeleton to its setup pose so bones the next clip does not key lose the previous
    /// clip's values.
    /// </summary>
    private void Reset()
    {
        skeletonAnimation.skeleton.SetToSetupPose();
    }

    /// <summary>
    /// Compares the given Spine state's string form with "Sitdown". On a match it records
    /// SitdownFinished, so the next SitDown call replays the clip instead of being skipped.
    /// </summary>
    public void OnAnimationEnd(Spine.AnimationState state, int index)
    {
        Debug.Log("Call From Spine : " + state.ToString());
        if(state.ToString() == "Sitdown")
        {
            animationState = AnimationState.SitdownFinished;
        }
    }
}
