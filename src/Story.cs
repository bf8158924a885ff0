/*
 * Unity asset describing one story: its id, whether it is an in-game or cut-in story, and a list
 * of events.
 */
using System.Collections.Generic;
using UnityEngine;
public class Story : ScriptableObject
{
    public int storyId;
    public eStoryType storyType;
    public List<StoryEvent> storyEvents;

    public enum eStoryType
    {
        InGame,
        CutIn
    }
        
    /// <summary>
    /// Without this attribute Unity would not serialize the custom struct, so the storyEvents list
    /// would not be saved.
    /// </summary>
    [System.Serializable]
    public struct StoryEvent
    {
        public int eventID;
        public string backGround;
        public string charName;
        public int bgmID;
        public int seID;
        public string words;
        public string effectName;
    }
}
