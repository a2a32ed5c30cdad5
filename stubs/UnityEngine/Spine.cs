// Stand-in for the Spine runtime: the animation that plays, by name, and its speed.
namespace Spine
{
    public class AnimationState
    {
        public string current { get; private set; }
        public float TimeScale = 1.0f;

        public void SetAnimation(int _trackIndex, string _animationName, bool _loop) { current = _animationName; }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.Component
    {
        public AnimationState state = new AnimationState();
    }
}
