/*
 * A ScriptableObject asset holding a list of integer ids and a list of strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friends : ScriptableObject
{
    public List<int> ids;
    public List<string> friends;
}
