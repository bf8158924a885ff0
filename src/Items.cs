/*
 * A ScriptableObject asset holding a list of integer ids and a list of strings; the lists are not
 * linked to each other in this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Items : ScriptableObject{
    public List<Int32> ids;

    public List<string> items;
}
