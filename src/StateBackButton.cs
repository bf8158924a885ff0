/*
 * On click, returns to the previous game state, with or without a fade.
 */
using UnityEngine;

public class StateBackButton : MonoBehaviour
{
	public bool fade = true;
	
	void OnClick()
	{
		GameStateManager.StateChange (GameStateManager.PreviousGameState, fade);
	}
}
