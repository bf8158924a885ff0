using UnityEngine;

/// <summary>
/// Shows the share items only when the coin window opens from the room. Every other state hides
/// them.
/// </summary>
public class ActivateCoinWindow : MonoBehaviour
{
	public Transform[] shareItems;

	void OnEnable()
	{
		foreach (var item in shareItems)
		{
			if (GameStateManager.CurrentGameState == GameStateManager.CurrentGameStates.Room)
			{
				NGUITools.SetActive(item.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(item.gameObject, false);
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
