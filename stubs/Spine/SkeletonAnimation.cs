// Stand-in for Spine's SkeletonAnimation (Spine runtime for Unity): no bones, only the animation state and its End event.
using System.Runtime.CompilerServices;
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    // One state per component instance (never shared with a prefab or a clone).
    static readonly ConditionalWeakTable<SkeletonAnimation, Spine.AnimationState> states = new ConditionalWeakTable<SkeletonAnimation, Spine.AnimationState>();
    static readonly Spine.Skeleton setupSkeleton = new Spine.Skeleton();

    public bool loop;
    public float timeScale = 1f;

    public Spine.AnimationState state { get { return states.GetValue(this, k => new Spine.AnimationState()); } }
    public Spine.Skeleton skeleton { get { return setupSkeleton; } }

    void Update() { state.Update(Time.deltaTime * timeScale); }
}
