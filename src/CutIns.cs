/*
 * ScriptableObject asset holding a list of integer ids and a list of strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class CutIns : ScriptableObject
{
    #region variables
    public List<int> ids;
    public List<string> cutins;
    #endregion
}
