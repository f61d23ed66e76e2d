// Stand-in for the ElvoMex framework's animations (org.ElvoMex.Tools.Anims*): AxAnim runs its progress
// from 0 to 1 over its time on a path and hands it to SetValues; AxScriptableAnim takes its time and its
// scale curve from an AnimConfig asset.
using org.ElvoMex.Core.Path;
using org.ElvoMex.Tools.Anims.AnimCore;
using UnityEngine;

namespace org.ElvoMex.Tools.Anims.AnimCore
{
	public class AxAnim : MonoBehaviourTool
	{
		[SerializeField] protected float _time = 1f;
		private bool _initialized;

		public float Progress { get; private set; }

		public bool IsPlaying => Path is { IsPlaying: true };

		public void Play()
		{
			SetProgress(0f);
			Path = CPath.Create().EasingLinear(_time, 0f, 1f, SetProgress);
		}

		public void Stop() => Path = null;

		public void ResetThis()
		{
			Path = null;
			SetProgress(0f);
		}

		private void SetProgress(float progress)
		{
			InitOnce();
			Progress = progress;
			SetValues(progress);
		}

		private void InitOnce()
		{
			if (_initialized)
				return;
			_initialized = true;
			Init();
		}

		protected virtual void Init()
		{
		}

		protected virtual void SetValues(float f)
		{
		}
	}
}

namespace org.ElvoMex.Tools
{
	public abstract class AxAnimBlend : AxAnim
	{
	}
}

namespace org.ElvoMex.Tools.Anims
{
	public class AnimConfig : ScriptableObject
	{
		public float TimeAnim = 1f;
		public AnimationCurve Scale;
	}

	public class AxScriptableAnim : MonoBehaviourTool
	{
		[SerializeField] protected AnimConfig cfg;

		public float Progress { get; private set; }

		public void Play() => Path = CPath.Create().EasingLinear(cfg.TimeAnim, 0f, 1f, SetProgress);

		private void SetProgress(float progress)
		{
			Progress = progress;
			if (cfg.Scale != null)
				transform.localScale = Vector3.one * cfg.Scale.Evaluate(progress);
		}
	}
}
