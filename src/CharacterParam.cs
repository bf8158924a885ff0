/*
 * Asset holding a character's level, speed and layer position margin.
 */
using UnityEngine;

public class CharacterParam : ScriptableObject
{
	public int level;
	public float speed;
	public Vector2 layerPositionMargin;
}
