// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject and Instantiate/Destroy. Plain, but it runs the lifecycle the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return Instantiate(original, parent, clone =>
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			});
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, null);

		private static T Instantiate<T>(T original, Transform parent, Action<GameObject> place) where T : Object
		{
			var source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component).ToList())
				CopyFields(pair.Key, pair.Value, map);
			clone.transform.SetParentSilently(parent, false);
			place?.Invoke(clone);
			if (clone.activeInHierarchy)
				GameObject.Activate(clone);
			return (T)map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name, ((RectTransform)source.transform).Clone());
			clone.activeSelfValue = source.activeSelf;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach (var component in source.components.Where(c => c is not Transform))
				map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()), false);
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentSilently(clone.transform, false);
			return clone;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsPublic ? field.IsDefined(typeof(NonSerializedAttribute)) : !field.IsDefined(typeof(SerializeField)))
						continue;
					field.SetValue(to, CloneValue(field.GetValue(from), map));
				}
			}
		}

		private static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object obj:
					return map.TryGetValue(obj, out var mapped) ? mapped : obj;
				case IList list when value.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list)
						copy.Add(CloneValue(item, map));
					return copy;
			}
			var type = value.GetType();
			if (type.IsValueType || type == typeof(string) || !type.IsDefined(typeof(SerializableAttribute)))
				return value;
			var clone = Activator.CreateInstance(type, true);
			CopyFields(value, clone, map);
			return clone;
		}

		/// <summary>
		/// Destroys at once in this stub, unlike Unity, which delays destruction until after the
		/// current update loop. A Component other than a Material is left as it is here, while
		/// Unity removes it from its GameObject.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Material)
				obj.destroyed = true;
			if (obj is not GameObject gameObject || gameObject.destroyed)
				return;
			gameObject.SetActive(false);
			gameObject.transform.SetParentSilently(null, false);
			foreach (var go in GameObject.Tree(gameObject))
			{
				go.destroyed = true;
				foreach (var behaviour in go.components.OfType<MonoBehaviour>())
				{
					behaviour.destroyed = true;
					if (behaviour.awoken)
						behaviour.SendMessage("OnDestroy");
					EngineLoop.behaviours.Remove(behaviour);
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;

		/// <summary>
		/// A new GameObject gets a RectTransform in this stub, unlike Unity, which gives it a plain
		/// Transform.
		/// </summary>
		public GameObject(string name) : this(name, new RectTransform())
		{
		}

		internal GameObject(string name, RectTransform transform)
		{
			this.name = name;
			this.transform = transform;
			Attach(transform, false);
		}

		public Transform transform { get; }

		public bool activeSelf => activeSelfValue;

		public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			var wasActive = activeInHierarchy;
			activeSelfValue = value;
			OnActivationChanged(wasActive);
		}

		// runs the lifecycle of the subtree when its activeInHierarchy changed
		internal void OnActivationChanged(bool wasActive)
		{
			if (wasActive && !activeInHierarchy)
				Deactivate(this);
			else if (!wasActive && activeInHierarchy)
				Activate(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T(), true);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			Tree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();

		/// <summary>
		/// A method that no behaviour has is skipped silently here, unlike Unity, whose default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.SendMessage(methodName);
		}

		internal Component Attach(Component component, bool wake)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
			{
				EngineLoop.behaviours.Add(behaviour);
				if (wake && activeInHierarchy)
					behaviour.Activate();
			}
			return component;
		}

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToList())
			foreach (var go in Tree(child.gameObject))
				yield return go;
		}

		internal static void Activate(GameObject root)
		{
			foreach (var go in Tree(root).ToList())
			foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
				behaviour.Activate();
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (var go in Tree(root).ToList())
			foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToList())
				behaviour.Deactivate();
		}

		public override string ToString() => name;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public new string name
		{
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
	}

	public class ScriptableObject : Object
	{
	}

	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();
		private readonly List<Coroutine> _coroutines = new List<Coroutine>();
		internal bool awoken;
		internal bool started;
		internal bool enabledState;

		internal void Activate()
		{
			if (destroyed || !gameObject.activeInHierarchy)
				return;
			if (!awoken)
			{
				awoken = true;
				SendMessage("Awake");
			}
			if (!enabledState && gameObject.activeInHierarchy)
			{
				enabledState = true;
				SendMessage("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (!enabledState || gameObject.activeInHierarchy)
				return;
			enabledState = false;
			_coroutines.Clear();
			SendMessage("OnDisable");
		}

		internal void SendMessage(string methodName)
		{
			var key = (GetType(), methodName);
			if (!s_messages.TryGetValue(key, out var method))
			{
				for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				s_messages[key] = method;
			}
			try
			{
				method?.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(routine);
			_coroutines.Add(coroutine);
			if (!coroutine.Step())
				_coroutines.Remove(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines() => _coroutines.Clear();

		internal void RunCoroutines()
		{
			foreach (var coroutine in _coroutines.ToList())
			{
				if (_coroutines.Contains(coroutine) && Time.frameCount > coroutine.stepFrame && Time.time >= coroutine.resumeTime && !coroutine.Step())
					_coroutines.Remove(coroutine);
			}
		}
	}
}
