using Spine.Unity;

namespace RocketFootball.Utils
{
    public static class SkeletonGraphicExtensions
    {
        /// <summary>
        /// Plays on track 0, replacing what runs there. clearTracks also stops every other track
        /// first.
        /// </summary>
        public static void PlayAnim(this SkeletonGraphic skeleton, string animName, bool loop, bool clearTracks)
        {
            if (clearTracks)
            {
                skeleton.AnimationState.ClearTracks();
            }

            skeleton.AnimationState.SetAnimation(0, animName, loop);
        }

        public static float GetTime(this SkeletonGraphic skeleton, string animName)
        {
            // Spine's FindAnimation gives null for an unknown name, so this throws.
            return skeleton.SkeletonData.FindAnimation(animName).Duration;
        }
    }
}
