/*
 * Base behaviour for characters that leave a room: subclasses supply movement, stopping, bounds
 * and the exit reaction. A subclass sets isGetOut and calls MoveToDoorByFrame each frame. That
 * targets the last exit point from RoomManager, steps toward it at getOutSpeed units per second,
 * and calls OnExit once it is near.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Character : MonoBehaviour
{
    public CharacterParam param;
    public Animator animator;
    public SkeletonAnimation skeletonAnimation;
 
    [SerializeField]
    protected List<Exp> currentExps;
    protected bool isMoving = false;
    protected bool isSitting = false;
    protected Vector2 moveDirection;
    protected CharacterController2D controller;

    protected bool isGetOut = false;
    public float getOutSpeed;

    public string charName;

    Vector3 exitPosition;

    void Awake()
    {
        controller = GetComponent<CharacterController2D>();
    }

    public abstract void MoveAround();
    public abstract void GetOut();
    public abstract void MoveStop();
    public abstract Vector4 GetBorderPosition();
    public abstract void OnExit();

    public List<Exp> Exps {
        get { return currentExps; }
    }

    public void ChangeDirection(Vector2 switchVector) {
        // Multiplies component by component, so a switch vector of (-1, 1) turns (2, 3) into (-2,
        // 3), reversing only x.
        moveDirection = new Vector2 (moveDirection.x * switchVector.x, moveDirection.y * switchVector.y);
    }

    Vector2 GetExitPosition() {
        Transform[] exitPoints = RoomManager.GetExitPoints ();
        exitPosition = Vector3.zero;
        // Each pass overwrites the field, so the last exit point wins; with none, the target stays
        // at zero.
        foreach (Transform exitPoint in exitPoints) {
            exitPosition = exitPoint.position;
        }

        return exitPosition;
    }

    public void MoveToDoor(){
        float step = getOutSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards (transform.position, exitPosition, step);        
    }

    protected void MoveToDoorByFrame(){
        if (isGetOut) GetExitPosition ();
        // Measured before this frame's step, so arrival is caught on a later frame.
        float distance = Vector3.Distance (exitPosition, transform.position);

        if (isGetOut) {
            Debug.Log ("MoveToDoorByFrame");
            MoveToDoor ();
        }

        if (distance < 0.2f && isGetOut) {
            // Clearing the flag first stops further movement and repeat OnExit calls.
            isGetOut = false;
            OnExit ();
        }
    }
}
