/*
 * Unity asset that stores an id list beside a list of State assets.
 */
using System.Collections.Generic;
using UnityEngine;
public class States : ScriptableObject
{
    public List<int> ids;
    public List<State> states;
}
