using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Parallel lists: ids[i] is shown by the prefab named rubbishes[i] under Prefabs/Rubbishes/.
/// </summary>
public class Rubbishes : ScriptableObject
{
    public List<int> ids;
    public List<string> rubbishes;
}
