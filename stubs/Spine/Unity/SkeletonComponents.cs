// Stand-in for the Spine engine integration (Spine.Unity), without art or rendering.
// SkeletonDataAsset holds a SkeletonData the host may give it (InitializeWithData); no skeleton
// data files exist. SkeletonRenderer builds its Skeleton on Awake (or when first asked) from that
// data, or from an empty SkeletonData when there is none, so that scripts driving it run without
// art; it requires a MeshRenderer, as the real one does. SkeletonAnimation adds the AnimationState
// and advances it by Time.deltaTime in Update.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        private SkeletonData skeletonData;

        /// <summary>The data given by InitializeWithData, or null when there is none.</summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            return skeletonData;
        }

        public void InitializeWithData(SkeletonData sd)
        {
            skeletonData = sd;
        }
    }

    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        [NonSerialized] public bool valid;
        [NonSerialized] public Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        /// <summary>Builds the skeleton (again, when <paramref name="overwrite"/>) from the data asset.</summary>
        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
            skeleton = new Skeleton(data ?? new SkeletonData());
            valid = true;
        }
    }

    [ExecuteInEditMode]
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized] public Spine.AnimationState state;

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            base.Initialize(overwrite);
            state = new Spine.AnimationState(skeleton.Data);
        }

        private void Update()
        {
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            if (!valid) return;
            state.Update(deltaTime);
        }
    }

    /// <summary>Only holds the enum the game's generated serializer code names.</summary>
    public class SkeletonAnimator : SkeletonRenderer
    {
        public enum MixMode
        {
        }
    }

    /// <summary>Only holds the enum the game's generated serializer code names.</summary>
    public class SkeletonUtilityBone : MonoBehaviour
    {
        public enum Mode
        {
        }
    }

    public static class SkeletonExtensions
    {
        public static UnityEngine.Color GetColor(this Skeleton s)
        {
            return new UnityEngine.Color(s.R, s.G, s.B, s.A);
        }

        public static void SetColor(this Skeleton skeleton, UnityEngine.Color color)
        {
            skeleton.R = color.r;
            skeleton.G = color.g;
            skeleton.B = color.b;
            skeleton.A = color.a;
        }

        /// <summary>Poses the skeleton as the animation is at <paramref name="time"/>. Without
        /// timelines there is nothing to pose; an unknown name is ignored, as in the runtime.</summary>
        public static void PoseWithAnimation(this Skeleton skeleton, string animationName, float time, bool loop)
        {
            skeleton.Data.FindAnimation(animationName);
        }
    }
}
