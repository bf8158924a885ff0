/*
 * Drives one room character. A coroutine alternates random pauses (sitting, or standing facing
 * front or back) with random diagonal walks. Update moves the character by moveDirection, keeps it
 * inside borderPosition and picks a walk animation from the controller's velocity. Clicking the
 * character shows a random voiced line, limited by a cooldown. Every pose and walk setter checks
 * animationState, so a clip is only restarted when the pose really changes. GetOut takes over by
 * tweening the character to an exit; OnExit then reports to CharacterManager, plays a door sound
 * and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSisterLv3 : Character
{
    //アニメステート
    private enum AnimationState {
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
    /// Random.Range with int bounds excludes the maximum, so pauses last 5 to 14 whole seconds and
    /// poses last 2 to 9 seconds.
    /// </summary>
    private const int sitDownIntervalMinTime = 5;
    private const int sitDownIntervalMaxTime = 15;
    private const int sitDownMinTime = 2;
    private const int sitDownMaxTime = 10;
    /// <summary>
    /// Minimum seconds between two spoken lines; a click inside this window only plays a touch
    /// sound.
    /// </summary>
    private const float talkIntervalTime = 10f;

    private float moveSpeed;
    /// <summary>
    /// Set by GetIntervalTime; until the first Room pass it keeps its default of 0.
    /// </summary>
    private int sitDownInterval;
    private int sitDownTime;

    /// <summary>
    /// Time.time after which the next click may start a line; it starts at 0, so the first click
    /// after start-up talks.
    /// </summary>
    private float nextTalkTime;

    /// <summary>
    /// Play-area limits read by Update: x is the right edge, y the left, z the top and w the
    /// bottom.
    /// </summary>
    public Vector4 borderPosition;
    public string[] messagesText;

    private AnimationState animationState;

    /// <summary>
    /// Runs as a coroutine for the object's lifetime. Each Room pass waits sitDownInterval, holds a
    /// random pose for sitDownTime, then starts a walk that lasts until the next pose call stops
    /// it.
    /// </summary>
    public IEnumerator Start(){
        skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
        while (true) {
            switch (GameStateManager.CurrentGameState) {
                case GameStateManager.CurrentGameStates.Room:
                    GetIntervalTime();
                    yield return new WaitForSeconds(sitDownInterval);
                    // A motion of 0.6 sits, 0.3 stands facing front and 0.1 stands facing back,
                    // giving roughly a 50/25/25 percent split.
                    float motion = Random.Range(0f, 1f);
                    if (motion >= 0.5f) {
                        SitDown();
                    } else if (motion >= 0.25f) {
                        StandFront();
                    } else {
                        StandBack();
                    }
                    yield return new WaitForSeconds(sitDownTime);
                    // The pose setters all set isSitting, so it is cleared here before walking
                    // again.
                    isSitting = false;
                    MoveAround();
                    break;
                // Outside Room the character just stands facing front. Before any Room pass
                // sitDownInterval is still 0, so this branch re-checks about once a frame.
                default:
                    StandFront();
                    yield return new WaitForSeconds(sitDownInterval);
                    break;
            }

        }
    }

    /// <summary>
    /// Picks one sign for both axes, so walks only head up-right or down-left. Each axis gets 0.5
    /// to 1 times param.speed; for example, sign -1 with factors 0.8 and 0.6 at speed 2 gives
    /// (-1.6, -1.2).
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
            float horizonalMoveVecPow = Random.Range(0.5f,1f);
            horizonalMoveVecPow *= sign;
            float verticalMoveVecPow = Random.Range(0.5f, 1f);
            verticalMoveVecPow *= sign;

            moveDirection = new Vector2(horizonalMoveVecPow * moveSpeed, verticalMoveVecPow * moveSpeed);
            isMoving = true;
        }
    }

    /// <summary>
    /// Clears velocity and isMoving. Update stops calling controller.move until MoveAround sets
    /// isMoving again.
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
        // destination ends up as the position of the last exit point, or the world origin if the
        // array is empty.
        Transform[] exitPos = RoomManager.GetExitPoints();
        foreach (Transform exit in exitPos)
        {
            destination = exit.position;
        }

        moveDirection = destination - transform.position;

        // Facing is chosen once from the direction to the exit; an x or y of exactly 0 counts as
        // right or back.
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

        // iTween moves the object at speed 1 and, on arrival, calls OnExit by name on this
        // GameObject.
        iTween.MoveTo(gameObject, iTween.Hash(
                "x", destination.x,
                "y", destination.y,
                "speed", 1f,
                "easeType", iTween.EaseType.linear,
                "oncomplete", "OnExit"
                ));
    }

    /// <summary>
    /// Deactivating the GameObject also stops its running coroutines, including Start's loop.
    /// </summary>
    public override void OnExit()
    {
        CharacterManager.Instance.OnExit();
        SoundManager.Instance.PlaySE((int)GameDataManager.Sound.SE.ExitDoor);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checked by polling: only a left click pressed this frame, in Room and with RoomOwnUIManager
    /// inactive, starts a talk and a half-unit vertical punch lasting one second.
    /// </summary>
    private void OnHover()
    {
        if (!RoomOwnUIManager.isActive)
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
        // Example: a talk at 3 s sets nextTalkTime to 13. A click at 8 s only plays the touch
        // sound; a click at 14 s talks again.
        if(nextTalkTime < Time.time)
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
    /// Each entry in the current state's list has the form "voiceId,text". msg[0] is parsed as the
    /// voice number and msg[1] is shown as the line, so every entry needs a comma with an integer
    /// before it.
    /// </summary>
    IEnumerator ShowMessage()
    {
        int currentStateID = SaveDataManager.CharacterData.GetCurrentStateID();
        State state = GameDataManager.CharacterData.GetState(currentStateID);
        List<string> messagesText = state.messagesText;
        // The int Range excludes Count, so any index it returns is valid as long as the list is
        // non-empty.
        int messageID = Random.Range(0, messagesText.Count);
        NGUITools.SetActive(GameStateManager.Instance.charMessageWindow.gameObject, true);
        CharMessageUIManager.Instance.nameText = Language.Get("ImoutoName");
        string[] msg = messagesText[messageID].Split(',');
        CharMessageUIManager.Instance.messageText = msg[1];
        CharMessageUIManager.Instance.Init();
        SoundManager.Instance.PlayVoice(int.Parse(msg[0]));

        // The window closes 3 s later. The 10 s cooldown keeps a second ShowMessage from starting
        // before then.
        yield return new WaitForSeconds(3f);
        CharMessageUIManager.Instance.SetDisable();
    }

    void Update()
    {
        if (isMoving)
        {
            if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
            {
                // Movement goes through the controller; the resulting position is then read back
                // and checked against each edge.
                controller.move(moveDirection * Time.deltaTime);
                Vector3 currentPos = transform.position;
                // Reaching the right or left edge passes (-1, 1) to ChangeDirection and snaps x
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
                // The top and bottom edges pass (1, -1) and snap y. This reads
                // transform.position.x, so an x snap made just above is kept.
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

                // The walk clip follows the controller's current velocity, with zero components
                // counting as right and back. The setters ignore repeats, so this per-frame call
                // does not restart the clip.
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
        // Checked every frame whether or not the character is moving, so it stays stopped for the
        // whole LevelUp state.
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
    /// All walk setters follow the same steps: skip if already in that state, reset to the setup
    /// pose, set the mirroring scale, then loop the clip on track 0 at 0.75 speed.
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
    /// Walking right plays the WalkLeft clip mirrored with localScale.x = -1.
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

    private void SetLeftBackAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkBackLeft)
            {
                Reset();
                transform.localScale = new Vector3(1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "WalkBackLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
                animationState = AnimationState.WalkBackLeft;
            }
        }
    }

    /// <summary>
    /// Walking back-right mirrors the WalkBackLeft clip in the same way.
    /// </summary>
    private void SetRightBackAnim()
    {
        if (skeletonAnimation != null)
        {
            if (animationState != AnimationState.WalkBackRight)
            {
                Reset();
                transform.localScale = new Vector3(-1f, 1f, 1f);
                skeletonAnimation.state.SetAnimation(0, "WalkBackLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 0.75f;
                animationState = AnimationState.WalkBackRight;
            }
        }
    }

    /// <summary>
    /// Works only in Room. It stops movement and plays Sitdown once without looping; a repeat call
    /// while still in Sitdown is skipped.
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
    /// Public entry for a looping seated idle. Unlike SitDown, it does not check the game state.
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
    /// The standing poses also set isSitting, so anything reading that flag treats them as a pause
    /// too.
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
                skeletonAnimation.state.SetAnimation(0, "StandBackLeft", true);
                skeletonAnimation.loop = true;
                skeletonAnimation.timeScale = 1f;
                animationState = AnimationState.StandBackLeft;
            }
        }
    }

    /// <summary>
    /// Exposes the same limits that Update clamps against.
    /// </summary>
    public override Vector4 GetBorderPosition()
    {
        return borderPosition;
    }

    /// <summary>
    /// Returns the skeleton to its setup pose before a new clip, so bones the new animation does
    /// not key don't keep the previous clip's values.
    /// </summary>
    private void Reset()
    {
        skeletonAnimation.skeleton.SetToSetupPose();
    }
}
