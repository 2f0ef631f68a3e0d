/*
 * Static helpers that restart a Spine animation on a target object: each clears every track, sets
 * the playback speed and plays one animation on track 0. The UI variants use SkeletonGraphic and
 * the other uses SkeletonAnimation; PlaySpineAnimatorThenStand also queues a looping stand
 * animation and returns the state.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Spine控制脚本
/// </summary>
public class SpineControler : MonoBehaviour
{

    public static void PlaySpineAnimator(GameObject target, float timeScale, string action, bool loop)
    {
        SkeletonGraphic skeletonAnimation = target.GetComponent<SkeletonGraphic>();
        Spine.AnimationState state = skeletonAnimation.AnimationState;
        // Clearing every track first stops animations on other tracks from blending over the new
        // one.
        state.ClearTracks();
        state.TimeScale = timeScale;
        state.SetAnimation(0, action, loop);

    }

    public static void PlaySpineAnimation(GameObject target, float timeScale, string action, bool loop)
    {
        SkeletonAnimation skeletonAnimation = target.GetComponent<SkeletonAnimation>();
        skeletonAnimation.state.ClearTracks();

        // Speed is set on the component here rather than on its AnimationState.
        skeletonAnimation.timeScale = timeScale;
        skeletonAnimation.state.SetAnimation(0, action, loop);
    }

    public static Spine.AnimationState PlaySpineAnimatorThenStand(GameObject target, float timeScale, string action, bool loop)
    {
        SkeletonGraphic skeletonAnimation = target.GetComponent<SkeletonGraphic>();
        Spine.AnimationState state = skeletonAnimation.AnimationState;
        state.ClearTracks();
        state.TimeScale = timeScale;
        TrackEntry track0 = state.SetAnimation(0, action, loop);
        // A non-positive delay makes Spine time stand from the end of action, after which stand
        // loops.
        state.AddAnimation(0, "stand", true, -0.1f);
        return state;
    }
}
