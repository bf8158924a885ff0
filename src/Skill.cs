using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// levels[i] needs exps[i] in total. Init builds levelExps (level -> required exp); a level
/// missing from it is past the cap.
/// </summary>
public abstract class Skill : ScriptableObject
{
    [SerializeField]
    protected List<int> levels;
    [SerializeField]
    protected List<Exp> exps;

    public Dictionary<int, Exp> levelExps;

    public void Init()
    {
        levelExps = new Dictionary<int, Exp>();
        for (int i = 0; i < levels.Count; i++)
        {
            levelExps.Add(levels[i], exps[i]);
        }
    }
}
