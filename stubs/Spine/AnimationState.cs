// Stand-in for Spine.AnimationState and Spine.Skeleton (Spine runtime): the current animation by name; a non-looping one ends on the next update.
namespace Spine
{
    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public event StartEndDelegate End;

        string current = "";
        int track;
        bool loop, ended = true;

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            track = trackIndex;
            current = animationName;
            this.loop = loop;
            ended = false;
        }

        public void Update(float delta)
        {
            if (ended || loop) return;
            ended = true;
            if (End != null) End(this, track);
        }

        public override string ToString() { return current; }
    }

    public class Skeleton
    {
        public void SetToSetupPose() { }
    }
}
