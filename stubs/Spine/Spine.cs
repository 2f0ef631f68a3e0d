// Stand-in for the Spine runtime (namespace Spine) and its Unity renderers (Spine.Unity): a plain
// stand-in that records the animation played on each track; nothing is drawn. Types that src/Spine
// declares are not declared here.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skin { }
    public class Attachment { }
    public class RegionAttachment : Attachment { }
    public class MeshAttachment : Attachment { }
    public class BoundingBoxAttachment : Attachment { }
    public class PathAttachment : Attachment { }
    public class AtlasPage { }

    public class TrackEntry
    {
        public string Animation { get; internal set; }
        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        /// <summary>The entry playing on each track; queued entries follow it.</summary>
        public readonly Dictionary<int, List<TrackEntry>> Tracks = new Dictionary<int, List<TrackEntry>>();
        public float TimeScale = 1f;

        public void ClearTracks() { Tracks.Clear(); }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { Animation = animationName, Loop = loop };
            Tracks[trackIndex] = new List<TrackEntry> { entry };
            return entry;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry { Animation = animationName, Loop = loop };
            if (!Tracks.ContainsKey(trackIndex)) Tracks[trackIndex] = new List<TrackEntry>();
            Tracks[trackIndex].Add(entry);
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public string startingAnimation = "";
        readonly AnimationState state = new AnimationState();
        public AnimationState AnimationState { get { return state; } }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1f;
        public AnimationState state = new AnimationState();
    }
}
