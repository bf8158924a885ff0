/*
 * Unity asset that stores an id list beside a list of Skill assets.
 */
using System.Collections.Generic;
using UnityEngine;
public class Skills : ScriptableObject
{
    public List<int> ids;
    public List<Skill> skills;
}
