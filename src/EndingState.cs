using UnityEngine;

/// <summary>
/// A job the sister leaves home for; reaching one starts the ending.
/// </summary>
public class EndingState : State
{
}
