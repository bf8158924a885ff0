using UnityEngine;

/// <summary>
/// A childhood stage. GameDataManager counts exactly this type as the normal stages.
/// </summary>
public class BasicState : State
{
}
