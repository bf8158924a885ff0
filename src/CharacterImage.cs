/*
 * Abstract asset type exposing one settable GameObject image to subclasses.
 */
using UnityEngine;

public abstract class CharacterImage : ScriptableObject
{
	public abstract GameObject Image
	{
		get;
		set;
	}
}
