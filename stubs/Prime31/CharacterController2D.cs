// Stand-in for Prime31 CharacterController2D (2D movement helper): move shifts the object and keeps the velocity (Physics2D sends the trigger messages).
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    public Vector3 velocity;

    public void move(Vector3 deltaMovement)
    {
        transform.position += deltaMovement;
        velocity = deltaMovement / Time.deltaTime;
    }
}
