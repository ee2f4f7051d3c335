// Stand-in for the Spine runtime's Unity component (Spine.Unity): a skeleton animated with game time.
using System;

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        // Host side: the skeleton data of this prefab, copied with it by Instantiate.
        public SkeletonData SkeletonData;

        public AnimationState AnimationState { get; private set; }

        public Skeleton Skeleton { get; private set; }

        // Builds the skeleton and its animation state, unless built already and not overwritten.
        public void Initialize(bool overwrite)
        {
            if (AnimationState != null && !overwrite)
                return;
            Skeleton = new Skeleton(SkeletonData);
            AnimationState = new AnimationState(SkeletonData);
        }

        private void Awake()
        {
            Initialize(false);
        }

        private void Update()
        {
            AnimationState.Update(UnityEngine.Time.deltaTime);
        }
    }

    // Names an animation of the skeleton held in the field dataField, for the inspector.
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimationAttribute : UnityEngine.PropertyAttribute
    {
        public string dataField = "";
    }
}
