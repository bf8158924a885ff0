// Stand-in for Prime31 CharacterController2D (2D movement helper): move shifts the object and keeps the velocity; the engine stand-in's per-frame box check then sends OnTriggerEnter2D when its box starts to overlap a trigger.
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
