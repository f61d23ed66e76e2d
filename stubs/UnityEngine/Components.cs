// Stand-in for the Unity engine (UnityEngine): the built-in components the project uses (Camera, Animator,
// CanvasGroup, ParticleSystem), the assets (Material, Sprite, StateMachineBehaviour), attributes and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	/// <summary>
	/// Empty in this stub, unlike Unity's Debug, which has Log, LogWarning and LogError.
	/// </summary>
	public static class Debug
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 1920;
		public int pixelHeight = 1080;

		private float PixelsPerUnit => pixelHeight / (2f * orthographicSize);

		/// <summary>
		/// Treats the camera as orthographic and unrotated, scaling by pixelHeight over twice
		/// orthographicSize around the screen centre, unlike Unity, which applies the camera's full
		/// view and projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = position - transform.position;
			return new Vector3(local.x * PixelsPerUnit + pixelWidth / 2f, local.y * PixelsPerUnit + pixelHeight / 2f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var local = new Vector3((position.x - pixelWidth / 2f) / PixelsPerUnit, (position.y - pixelHeight / 2f) / PixelsPerUnit, position.z);
			return local + transform.position;
		}
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public class Animator : Behaviour
	{
		private static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
		private readonly Dictionary<int, List<StateMachineBehaviour>> _stateBehaviours = new Dictionary<int, List<StateMachineBehaviour>>();

		public readonly SortedDictionary<string, object> parameterValues = new SortedDictionary<string, object>();

		public string currentState { get; private set; }

		public static int StringToHash(string name)
		{
			var hash = 17;
			foreach (var c in name)
				hash = hash * 31 + c;
			s_names[hash] = name;
			return hash;
		}

		public void SetBool(int id, bool value) => parameterValues[s_names[id]] = value;

		public void SetTrigger(int id) => parameterValues[s_names[id]] = "trigger";

		public void AddStateBehaviour(string stateName, StateMachineBehaviour behaviour)
		{
			var hash = StringToHash(stateName);
			if (!_stateBehaviours.TryGetValue(hash, out var list))
				_stateBehaviours[hash] = list = new List<StateMachineBehaviour>();
			list.Add(behaviour);
		}

		public void Play(string stateName)
		{
			var hash = StringToHash(stateName);
			currentState = stateName;
			if (_stateBehaviours.TryGetValue(hash, out var list))
			{
				foreach (var behaviour in list)
					behaviour.OnStateEnter(this, new AnimatorStateInfo { shortNameHash = hash }, 0);
			}
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public int playCount { get; private set; }

		public void Play()
		{
			isPlaying = true;
			playCount++;
		}
	}

	public class Material : Object
	{
		private readonly SortedDictionary<string, float> _floats = new SortedDictionary<string, float>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			_floats = new SortedDictionary<string, float>(source._floats);
		}

		public IReadOnlyDictionary<string, float> floats => _floats;

		public void SetFloat(string name, float value) => _floats[name] = value;
	}

	public class Sprite : Object
	{
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}
