/*
 * Abstract ScriptableObject base for a state, holding its id, required Exp entries, rubbish count,
 * probabilities and ids, cut-in and character names, child state ids and message strings.
 */
using System.Collections.Generic;
using UnityEngine;
public abstract class State : ScriptableObject
{
    public int stateId;
    public List<Exp> requireExps;
    public int rubbishNumbers;
    public List<int> rubbishProbs;
    public List<int> rubbishes;
    public string cutIn;
    public string charObject;
    public List<int> childStates;
    public List<string> messagesText;
}
