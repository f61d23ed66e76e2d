// Stand-in for the Spine runtime (Spine, Spine.Unity): a UI skeleton whose data holds named animations
// with their durations, and an animation state that plays them on tracks.
using System.Collections.Generic;
using System.Linq;

namespace Spine
{
	public class Animation
	{
		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}

		public string Name { get; }
		public float Duration { get; }
	}

	public class SkeletonData
	{
		public List<Animation> Animations { get; } = new List<Animation>();

		public Animation FindAnimation(string animationName) => Animations.FirstOrDefault(a => a.Name == animationName);
	}

	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
	}

	public class AnimationState
	{
		private readonly SkeletonData _data;
		private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

		public AnimationState(SkeletonData data)
		{
			_data = data;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			var animation = _data.FindAnimation(animationName) ?? throw new System.ArgumentException("Animation not found: " + animationName);
			// The loop flag is dropped here, while Spine keeps it on the track entry.
			return _tracks[trackIndex] = new TrackEntry { Animation = animation };
		}

		public TrackEntry GetCurrent(int trackIndex) => _tracks.TryGetValue(trackIndex, out var entry) ? entry : null;

		public void ClearTracks() => _tracks.Clear();
	}
}

namespace Spine.Unity
{
	public class SkeletonGraphic : UnityEngine.UI.Graphic
	{
		private AnimationState _state;

		public SkeletonData SkeletonData { get; set; } = new SkeletonData();

		public AnimationState AnimationState => _state ??= new AnimationState(SkeletonData);
	}
}
