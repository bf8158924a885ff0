/*
 * Drives a character who wanders a room. Start runs an endless coroutine that waits a random
 * pause, then, in Room state, picks a sitting or standing pose at random, holds it, and calls
 * MoveAround to pick a new diagonal heading. Update moves the controller along moveDirection,
 * keeps the character inside borderPosition, and picks a walk clip from the velocity's quadrant. A
 * tap shows a random line with its voice, at most once per talk interval. GetOut sets isGetOut,
 * which makes every later Update call MoveToDoorByFrame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MiniJSON;
using Spine;

public class CharacterSisterLv8 : Character
{
    [SerializeField] private const int sitDownIntervalMinTime = 5;
    private const int sitDownIntervalMaxTime = 15;
    private const int sitDownMinTime = 2;
    private const int sitDownMaxTime = 10;
    /// <summary>
    /// Seconds a spoken message blocks the next one; taps inside this window only play a touch
    /// sound.
    /// </summary>
    private const float talkIntervalTime = 10;

    /// <summary>
    /// Room limits as Update reads them: x is the right edge, y the left edge, z the top edge and w
    /// the bottom edge.
    /// </summary>
    public Vector4 borderPosition;
    /// <summary>
    /// Set from param.speed in MoveAround and zeroed by MoveStop, so every new walk reloads it.
    /// </summary>
    [SerializeField] private float moveSpeed;

    private int sitDownInterval;
    private int sitDownTime;
    /// <summary>
    /// Time.time after which a tap may show a message; it starts at 0, so the first tap talks.
    /// </summary>
    private float nextTalkTime;

    public string[] messagesText;

    /// <summary>
    /// Last clip requested; each setter compares against it so that calling the setter every frame
    /// does not restart the Spine animation.
    /// </summary>
    private AnimationState animationState;
    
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

    public IEnumerator Start()
    {
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        // Subscribing here lets OnAnimationEnd mark the end of the non-looping Sitdown clip.
        skeletonAnimation.state.End += OnAnimationEnd;

        while (true)
        {
            GetIntervalTime();
            yield return new WaitForSeconds(sitDownInterval);

            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
            {
                // About half the rounds sit and half stand; outside Room no pose is set, but
                // the wait and MoveAround below still run.
                if (Random.Range(0.0f, 1.0f) >= 0.5f)
                {
                    SitDownIdle();
                }
                else
                {
                    StandFront();
                }
            }

            yield return new WaitForSeconds(sitDownTime);
            // The pose flag is cleared before MoveAround, which only starts a walk in Room state;
            // outside Room the character stays where it is until the next round.
            isSitting = false;
            MoveAround();
        }
    }
    
    public override void MoveAround()
    {
        if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            moveSpeed = param.speed;

            // One sign is shared by both axes, so the walk is always diagonal, up-right or
            // down-left; e.g. sign = -1, x = 0.7, y = 0.6 gives (-0.7, -0.6) times moveSpeed.
            int sign = Random.Range(0, 100);

            if (sign < 50)
            {
                sign = -1;
            }
            else
            {
                sign = 1;
            }

            float x = Random.Range(0.5f, 1f);
            x = x * sign;
            
            float y = Random.Range(0.5f, 1f);
            y = y * sign;

            // moveDirection is not normalized, so the speed varies between 0.5 and 1 times
            // moveSpeed on each axis.
            moveDirection = new Vector2(x * moveSpeed, y * moveSpeed);

            isMoving = true;
        }
    }

    public override void MoveStop()
    {
        moveSpeed = 0.0f;
        controller.velocity = Vector2.zero;
        isMoving = false;
    }

    public override void GetOut()
    {
        isSitting = false;
        isMoving = true;
        isGetOut = true;
        Vector3 exitPos = Vector3.zero;

        // exitPos ends as the last exit point in the array; if the array is empty it stays at the
        // origin.
        Transform[] outPoints = RoomManager.GetExitPoints();

        foreach (Transform outTransform in outPoints)
        {
            exitPos = outTransform.position;
        }

        // The raw offset is used as the direction, and its quadrant picks the clip; e.g. from (1,
        // 0) to an exit at (3, -2) gives (2, -2), so x >= 0 and y < 0 selects the right-front
        // walk.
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
        else if(moveDirection.x < 0)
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
    }

    public override void OnExit()
    {
        CharacterManager.Instance.OnExit();
        SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);
        RoomManager.DoorOpen();
        // Deactivation comes last, after the manager, the door sound and the door have been
        // handled.
        gameObject.SetActive(false);
    }

    private void OnHover()
    {
 
        // Taps count only when the room-owner UI is closed, the friend is not flagged bad, and the
        // game is in Room.
        if (RoomOwnUIManager.isActive == false && !FriendManager.isBadFriend && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            if (Input.GetMouseButtonDown(0))
            {
                OnTalk();

                // The punch plays on every accepted tap, including taps that only play the touch
                // sound.
                iTween.PunchPosition(gameObject, iTween.Hash("y", 0.5f, "time", 1f, "easeType", iTween.EaseType.linear));
            }
        }
    }

    private void OnTalk()
    {
        // Example: a tap at 12 s talks and sets 22 s; a tap at 15 s only plays TouchSon; a tap at
        // 22.5 s talks again.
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
        int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
        State state = GameDataManager.CharacterData.GetState(currentStateID);

        // This local list from the current state hides the public messagesText field, which this
        // method never reads.
        List<string> messagesText = state.messagesText;

        // The integer upper bound is exclusive, so the index stays in range; the list must not be
        // empty.
        int messageID = Random.Range(0, messagesText.Count);

        NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
        CharMessageUIManager.Instance.nameText = Language.Get("ImoutoName");
        // Each entry must read "voiceId,text": "3,Hello" plays voice 3 and shows "Hello". Text
        // after a second comma is dropped.
        string[] msg = messagesText[messageID].Split(','); 
        CharMessageUIManager.Instance.messageText = msg[1];
        CharMessageUIManager.Instance.Init();


        SoundManager.Instance.PlayVoice(int.Parse(msg[0]));
 
        // The window closes after 3 seconds, which is shorter than the 10-second talk interval, so
        // this path never overlaps two messages.
        yield return new WaitForSeconds(3f);

        CharMessageUIManager.Instance.SetDisable();
    }


    private void Update()
    {
        if (isMoving && GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
        {
            controller.move(moveDirection * Time.deltaTime);
            Vector3 pos = transform.position;

            // The position is read after the move. A crossed edge calls ChangeDirection, with (-1,
            // 1) for the side edges and (1, -1) for the top and bottom, and snaps back to that
            // edge. Assigning a Vector2 also sets z to 0.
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

            // The clip follows the controller's velocity; a zero component counts as right or
            // back.
            if (controller.velocity.x >= 0)
            {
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

        // In LevelUp the character is stopped again on every frame, so the Start loop cannot keep
        // it walking.
        if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.LevelUp)
        {
            MoveStop();
        }

        // This is checked outside the Room test, so a walk toward the exit continues in any game
        // state.
        if (isGetOut)
        {
            MoveToDoorByFrame();
        }
    }

    #region anim State

    private void GetIntervalTime()
    {
        // Upper bounds are exclusive for ints, so pauses run 5 to 14 seconds and poses run 2 to 9
        // seconds.
        sitDownInterval = Random.Range(sitDownIntervalMinTime, sitDownIntervalMaxTime);
        sitDownTime = Random.Range(sitDownMinTime, sitDownMaxTime);
    }

    /// <summary>
    /// Left and right share one clip: the right variants mirror it with an x scale of -1. Front
    /// walks use "WalkLeft" and back walks use "WalkBackLeft", both at 0.75 speed.
    /// </summary>
    private void SetLeftFrontAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkLeft)
            {
                Reset();
                transform.localScale = new Vector3(1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
                
            }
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
                transform.localScale = new Vector3(-1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkLeft", true);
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
                transform.localScale = new Vector3(-1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "WalkBackLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
            }

            animationState = AnimationState.WalkBackRight;
        }
    }


    private void SitDown()
    {
        if(GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room) 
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
                    skeletonAnimation.timeScale = 1.0f;
                    
                }

                animationState = AnimationState.Sitdown;
            }
        }
    }

    /// <summary>
    /// Stops movement and sets isSitting before the looping idle clip; Start clears isSitting after
    /// sitDownTime.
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
                skeletonAnimation.timeScale = 1.0f;
            }

            animationState = AnimationState.SitdownIdle;
        }
    }

    private void StandFront()
    {
        if (skeletonAnimation != null)
        {
            MoveStop();
            // Standing also sets isSitting, so both poses count as stationary until Start clears
            // the flag.
            isSitting = true;

            if (animationState != AnimationState.StandFrontLeft)
            {
                Reset();
                transform.localScale = new Vector3(1, 1, 1);
                skeletonAnimation.state.SetAnimation(0, "StandFrontLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1.0f;
            }
            animationState = AnimationState.StandFrontLeft;
        }
    }
    #endregion

    public override Vector4 GetBorderPosition()
    {
        return borderPosition;
    }

    void Reset()
    {
        // Bones and slots return to the setup pose before each new clip, so nothing from the
        // previous pose carries over.
        skeletonAnimation.skeleton.SetToSetupPose();
    }

    public void OnAnimationEnd(Spine.AnimationState state, int index)
    {
        Debug.Log("Call From Spine : " + state.ToString());
        // SitdownFinished is set only when the Spine state's string form equals "Sitdown"; any
        // other ended clip leaves animationState as it was.
        if (state.ToString() == "Sitdown")
        {
            animationState = AnimationState.SitdownFinished;
        }
    }
}
