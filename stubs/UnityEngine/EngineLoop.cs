// Stand-in for the Unity engine (UnityEngine): the player loop, Time and coroutines. The host runs the
// frames: each one advances Time, calls Start once and Update, resumes coroutines, then LateUpdate hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		public static event Action LateUpdate;

		public static event Action Resetting;

		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			// Time advances by exactly the given step, starting from 0 after Reset, while Unity's
			// Time.time follows the real time between frames.
			Time.time += deltaTime;
			Time.frameCount++;
			foreach (var behaviour in behaviours.Where(b => b.enabledState && !b.started).ToList())
			{
				behaviour.started = true;
				behaviour.SendMessage("Start");
			}
			foreach (var behaviour in behaviours.Where(b => b.enabledState && b.started).ToList())
				behaviour.SendMessage("Update");
			foreach (var behaviour in behaviours.Where(b => b.enabledState).ToList())
				behaviour.RunCoroutines();
			LateUpdate?.Invoke();
		}

		public static void Reset()
		{
			behaviours.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Resetting?.Invoke();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		private readonly IEnumerator _routine;
		internal float resumeTime;
		internal int stepFrame;

		internal Coroutine(IEnumerator routine)
		{
			_routine = routine;
		}

		internal bool Step()
		{
			if (!_routine.MoveNext())
				return false;
			stepFrame = Time.frameCount;
			resumeTime = _routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
			return true;
		}
	}
}
