/*
 * On click, switches to the chosen game state, fading if fade is set.
 */
using UnityEngine;

public class StateChangeButton : MonoBehaviour 
{
	public GameStateManager.CurrentGameStates state;
	public bool fade = true;
	
	void OnClick()
	{
		GameStateManager.StateChange (state, fade);
	}
}
