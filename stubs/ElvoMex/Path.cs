// Stand-in for the ElvoMex framework's timelines (org.ElvoMex.Core.Path): a CPath is a list of steps
// (waits, actions, linear easings) run by the engine's frames, and MonoBehaviourPath holds one.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace org.ElvoMex.Core.Path
{
	public class CPath
	{
		private static readonly List<CPath> s_running = new List<CPath>();
		private readonly List<(float Duration, Action<float> Apply)> _steps = new List<(float, Action<float>)>();
		private readonly bool _loop;
		private int _index;
		private float _elapsed;
		private bool _stopped;

		static CPath()
		{
			EngineLoop.LateUpdate += TickAll;
			EngineLoop.Resetting += s_running.Clear;
		}

		public CPath() : this(false)
		{
		}

		public CPath(bool loop)
		{
			_loop = loop;
		}

		public static CPath Create() => new CPath();

		public bool IsPlaying => !_stopped && _index < _steps.Count;

		public CPath Wait(float time) => Add(time, null);

		public CPath Action(Action action) => Add(0f, _ => action());

		internal CPath Add(float duration, Action<float> apply)
		{
			_steps.Add((duration, apply));
			if (!_stopped && !s_running.Contains(this))
				s_running.Add(this);
			return this;
		}

		public void StopPath()
		{
			_stopped = true;
			s_running.Remove(this);
		}

		private static void TickAll()
		{
			foreach (var path in s_running.ToList())
				path.Tick(Time.deltaTime);
			s_running.RemoveAll(p => !p.IsPlaying);
		}

		private void Tick(float time)
		{
			var wrapped = false;
			while (IsPlaying)
			{
				var step = _steps[_index];
				_elapsed += time;
				var done = _elapsed >= step.Duration;
				step.Apply?.Invoke(done ? 1f : _elapsed / step.Duration);
				if (!done)
					return;
				time = _elapsed - step.Duration;
				_elapsed = 0f;
				_index++;
				if (_index == _steps.Count && _loop)
				{
					_index = 0;
					if (wrapped)
						return;
					wrapped = true;
				}
			}
		}
	}

	public static class EasingPath
	{
		public static CPath EasingLinear(this CPath path, float time, float from, float to, Action<float> action) =>
			path.Add(time, p => action(p >= 1f ? to : from + (to - from) * p));
	}

	public class MonoBehaviourPath : MonoBehaviour
	{
		private CPath _path;

		public CPath Path
		{
			get => _path;
			set
			{
				if (_path != value)
					_path?.StopPath();
				_path = value;
			}
		}

		public CPath CreateNewPath(bool loop = false) => new CPath(loop);
	}
}
