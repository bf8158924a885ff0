/*
 * Plays the chosen sound effect, cast to its enum index, on each NGUI click.
 */
using UnityEngine;

public class ButtonPlaySE : MonoBehaviour 
{
	public GameDataManager.Sound.SE sound;

	void OnClick()
	{
		SoundManager.Instance.PlaySE((int)sound);
	}
}
