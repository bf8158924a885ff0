// Stand-in for FingerGestures' FingerHoverEvent and FingerHoverPhase (gesture library): the event data OnHover reads.
using UnityEngine;

public enum FingerHoverPhase { Enter, Exit }

public class FingerHoverEvent
{
    public FingerHoverPhase Phase;
    public object Finger;
    public GameObject Selection;
}
