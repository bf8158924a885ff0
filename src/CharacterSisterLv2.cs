/*
 * Runs a room character with the same pause-and-walk cycle, border-clamped per-frame movement,
 * click-to-talk and exit walk as CharacterSister, but with a different clip set. The Start
 * coroutine alternates random waits and pauses. MoveAround feeds a diagonal velocity that Update
 * applies, clamps to borderPosition and turns into one of four walk clips chosen by the signs of
 * the velocity. Here the front walks play WalkRight and mirror it for left, the front pause plays
 * StandFrontRight, and a coin-flip value of 0.5 or above chooses standing. The animationState tag
 * keeps a clip from restarting while the same pose is requested.
 */
using System.Collections;
using UnityEngine;

public class CharacterSisterLv2 : Character
{
    // Constants
    private const int sitDownIntervalMinTime = 5;
    /// <summary>
    /// Int Random.Range excludes the maximum: the interval is 5 to 14 seconds and a pause is 2 to 9
    /// seconds.
    /// </summary>
    private const int sitDownIntervalMaxTime = 15;
    private const int sitDownMinTime = 2;
    private const int sitDownMaxTime = 10;
    /// <summary>
    /// Seconds that must pass between two spoken messages.
    /// </summary>
    private const float talkIntervalTime = 10;

    // Properties
    private float moveSpeed;

    /// <summary>
    /// Also sets the idle branch's re-check period once a Room cycle has drawn it.
    /// </summary>
    private int sitDownInterval;
    private int sitDownTime;
    /// <summary>
    /// Starts at 0, so the first click once Time.time is above 0 shows a message.
    /// </summary>
    private float nextTalkTime;
    public Vector4 borderPosition; //X:Right Y:Left Z:Up W:Down
    /// <summary>
    /// ShowMessage uses the state data's list of the same name, not this array.
    /// </summary>
    public string[] messagesText;


    /// <summary>
    /// Tags the clip on track 0 so that repeated requests for the same pose do not restart it.
    /// </summary>
    private enum AnimationState
    {
        Sitdown,
        SitdownFinished,
        SitdownIdle,
        StandFrontLeft,
        WalkBackLeft,
        WalkLeft,
        WalkBackRight,
        WalkRight,
    }

    AnimationState animationState;


    public IEnumerator Start()
    {
        // The Spine component is taken from a child object.
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();

        // Clip-end events from this skeleton go to OnAnimationEnd for the object's whole life.
        skeletonAnimation.state.End += OnAnimationEnd;

        while (true)
        {
            // The state is read once per pass, so a switch out of Room waits for the current delay
            // to end.
            if (GameStateManager.CurrentGameState != GameStateManager.CurrentGameStates.Room)
            {
                // Before any Room cycle the delay is 0; afterwards it is the last drawn 5 to 14
                // seconds.
                SitDownIdle();
                // Until the first Room cycle, sitDownInterval is 0, so this re-checks once per
                // frame.
                yield return new WaitForSeconds(sitDownInterval);
            }
            else
            {
                // Draws this cycle's interval and pause; for example, 10 and 3 keep the current
                // motion 10 seconds, then pause 3.
                GetIntervalTime();
                yield return new WaitForSeconds(sitDownInterval);

                // The branches are swapped relative to CharacterSister: 0.5 and up stand front,
                // lower values sit down.
                if (Random.Range(0.0f, 1.0f) >= 0.5f)
                {
                    StandFront();
                }
                else
                {
                    SitDown();
                }

                yield return new WaitForSeconds(sitDownTime);
                // MoveAround does nothing if Room was left during the pause, and the next pass
                // then idles.
                isSitting = false;
                MoveAround();
            }
        }
    }

    public override void MoveAround()
    {
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            moveSpeed = param.speed;

            // A single sign shared by both axes starts each walk heading up-right or down-left.
            int rand = Random.Range(0, 100);
            if (rand < 50)
                rand = -1;
            else
                rand = 1;

            // For example, with speed 1.5, sign 1, x 0.6 and y 1.0, moveDirection is (0.9, 1.5).
            float x = Random.Range(0.5f, 1.0f);
            x = x * rand;

            float y = Random.Range(0.5f, 1.0f);
            y = y * rand;

            moveDirection = new Vector2(x * moveSpeed, y * moveSpeed);

            isMoving = true;
        }

    }

    /// <summary>
    /// After this, Update skips movement until MoveAround or GetOut sets isMoving again.
    /// </summary>
    public override void MoveStop()
    {
        moveSpeed = 0;
        controller.velocity = Vector2.zero;
        isMoving = false;
    }

    public override void GetOut()
    {
        isSitting = false;
        isMoving = true;
        animator.speed = 1;

        // The last exit point in the array wins; an empty array leaves the target at the origin.
        Vector3 exitPos = Vector3.zero;
        Transform[] exits = RoomManager.GetExitPoints();
        foreach (Transform exit in exits)
        {
            exitPos = exit.position;
        }
        // The clip is chosen from the signs of the offset to the exit, with zero counted as
        // positive.
        moveDirection = exitPos - transform.position;

        if (moveDirection.x >= 0)
        {
            if (moveDirection.y >= 0)
            {
                SetRightBackAnim();
            }
            else
            {
                SetRightFrontAnim();
            }
        }
        else if (moveDirection.x < 0)
        {
            if (moveDirection.y >= 0)
            {
                SetLeftBackAnim();
            }
            else
            {
                SetLeftFrontAnim();
            }
        }

        // On arrival iTween sends the OnExit message by name, so that method name must not change.
        iTween.MoveTo(this.gameObject, iTween.Hash("x", exitPos.x, "y", exitPos.y, "speed", 1,
            "easeType", iTween.EaseType.linear, "oncomplete",
            "OnExit"));
    }

    public override void OnExit()
    {
        // Deactivation follows the manager call and stops this object's coroutines and Update.
        CharacterManager.Instance.OnExit();
        SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);
        gameObject.SetActive(false);
    }

    private void OnHover()
    {
        // Clicks are ignored while either the RoomOwnUIManager or FriendManager flag is set, or
        // outside Room.
        if (!RoomOwnUIManager.isActive
            && !FriendManager.isBadFriend
            && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room
            && Input.GetMouseButtonDown(0))
        {
            // The punch bounce plays on every accepted click, whether or not a message starts.
            OnTalk();
            iTween.PunchPosition(this.gameObject, iTween.Hash("y", .5f, "time", 1f, "easeType", iTween.EaseType.linear));
        }
    }

    private void OnTalk()
    {
        // Example: a message at 30 s blocks messages until 40 s; clicks before then play TouchSon.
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

    private IEnumerator ShowMessage()
    {

        // The pool follows the saved current state ID looked up in the game data.
        int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
        State state = GameDataManager.CharacterData.GetState(currentStateID);

        var messagesText = state.messagesText;
        // The index runs from 0 to Count - 1.
        int messageID = Random.Range(0, messagesText.Count);

        NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
        CharMessageUIManager.Instance.nameText = Language.Get("ImoutoName");
        // The entry's first comma-separated field is parsed as the voice number and the second
        // field is shown as text.
        string[] msg = messagesText[messageID].Split(',');
        CharMessageUIManager.Instance.messageText = msg[1];
        CharMessageUIManager.Instance.Init();
        SoundManager.Instance.PlayVoice(int.Parse(msg[0]));

        // The 3 second display is shorter than the 10 second talk gap.
        yield return new WaitForSeconds(3);
        CharMessageUIManager.Instance.SetDisable();
    }

    void Update()
    {
        // Outside Room a walk pauses without clearing isMoving and continues when Room returns.
        if (isMoving && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            // Move
            controller.move(moveDirection * Time.deltaTime);

            // The checks use this pre-clamp position, so a corner can clamp both axes in one
            // frame; the y clamps keep the x clamp by reading transform.position.x.
            Vector3 currentPos = transform.position;
            // Border
            if (currentPos.x >= borderPosition.x)
            {
                ChangeDirection(new Vector2(-1, 1));
                transform.position = new Vector2(borderPosition.x, currentPos.y);
            }
            if (currentPos.x <= borderPosition.y)
            {
                ChangeDirection(new Vector2(-1, 1));
                transform.position = new Vector2(borderPosition.y, currentPos.y);
            }
            if (currentPos.y >= borderPosition.z)
            {
                ChangeDirection(new Vector2(1, -1));
                transform.position = new Vector2(transform.position.x, borderPosition.z);
            }
            if (currentPos.y <= borderPosition.w)
            {
                ChangeDirection(new Vector2(1, -1));
                transform.position = new Vector2(transform.position.x, borderPosition.w);
            }

            // Set Animation
            if (controller.velocity.x >= 0)
            {
                // The clip follows controller velocity; a stopped body counts as heading
                // right-back.
                if (controller.velocity.y >= 0)
                {
                    SetRightBackAnim();
                }
                else
                {
                    SetRightFrontAnim();
                }
            }
            else if (controller.velocity.x < 0)
            {
                if (controller.velocity.y >= 0)
                {
                    SetLeftBackAnim();
                }
                else
                {
                    SetLeftFrontAnim();
                }
            }
        }

        // Keeps the character stopped for every frame of LevelUp.
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.LevelUp)
        {
            MoveStop();
        }
    }

    private void GetIntervalTime()
    {
        // Called by Start at the top of each Room cycle.
        sitDownInterval = Random.Range(sitDownIntervalMinTime, sitDownIntervalMaxTime);
        sitDownTime = Random.Range(sitDownMinTime, sitDownMaxTime);
    }


    /// <summary>
    /// Front walks use the right-facing WalkRight clip; this left variant mirrors it with an x
    /// scale of -1.
    /// </summary>
    private void SetLeftFrontAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkLeft)
            {
                // The setup pose clears bone values left by the previous clip before the new one
                // applies.
                Reset();
                transform.localScale = new Vector3(-1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkRight", true);

                skeletonAnimation.loop = true;
                // Walk clips run at 0.75 speed, and the pause clips set 1 again.
                skeletonAnimation.timeScale = 0.75f;
            }

            // Reassigning the tag each frame keeps the guard from restarting the loop.
            animationState = AnimationState.WalkLeft;
        }
    }

    private void SetRightFrontAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkRight)
            {
                Reset();
                // Normal scale plays WalkRight unmirrored.
                transform.localScale = new Vector3(1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkRight", true);

                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
            }

            animationState = AnimationState.WalkRight;
        }
    }

    private void SetLeftBackAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkBackLeft)
            {
                Reset();
                transform.localScale = new Vector3(1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkBackLeft", true);

                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
            }

            animationState = AnimationState.WalkBackLeft;
        }
    }

    private void SetRightBackAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkBackRight)
            {
                Reset();
                // The back clips keep the left-facing WalkBackLeft, so here the right variant is
                // the mirrored one.
                transform.localScale = new Vector3(-1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkBackLeft", true);

                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
            }

            animationState = AnimationState.WalkBackRight;
        }
    }

    /// <summary>
    /// Only in Room: stops, marks a pause and plays Sitdown once without looping.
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
                    transform.localScale = new Vector3(1, 1, 1);
                    skeletonAnimation.state.SetAnimation(0, "Sitdown", false);

                    skeletonAnimation.loop = false;
                    skeletonAnimation.timeScale = 1f;
                }
                animationState = AnimationState.Sitdown;
            }
        }
    }

    /// <summary>
    /// No Room check; Start calls this for the idle loop outside Room.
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
                transform.localScale = new Vector3(1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "SitdownIdle", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
            }
            animationState = AnimationState.SitdownIdle;
        }
    }

    /// <summary>
    /// Plays StandFrontRight while recording the StandFrontLeft tag, which only guards against
    /// replaying.
    /// </summary>
    private void StandFront()
    {
        if (skeletonAnimation != null)
        {
            MoveStop();
            // Standing pauses set isSitting too, and Start clears it after sitDownTime.
            isSitting = true;

            if (animationState != AnimationState.StandFrontLeft)
            {
                Reset();
                transform.localScale = new Vector3(1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "StandFrontRight", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
            }
            animationState = AnimationState.StandFrontLeft;
        }
    }

    /// <summary>
    /// Returns the rectangle Update clamps to.
    /// </summary>
    public override Vector4 GetBorderPosition()
    {
        return borderPosition;
    }

    private void Reset()
    {
        // Spine's SetToSetupPose resets bones and slots to their setup values.
        skeletonAnimation.skeleton.SetToSetupPose();
    }

    /// <summary>
    /// Logs every end event. After SitdownFinished is set, the next SitDown call passes its guard
    /// and replays the clip.
    /// </summary>
    public void OnAnimationEnd(Spine.AnimationState state, int index)
    {
        Debug.Log("Call From Spine : " + state.ToString());
        if (state.ToString() == "Sitdown")
        {
            animationState = AnimationState.SitdownFinished;
        }
    }

}
