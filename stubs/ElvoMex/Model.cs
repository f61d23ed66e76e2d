// Stand-in for the ElvoMex framework's settings model (org.ElvoMex.Core.Settings): a static key/value store
// that raises "On{key}Changed" when a value changes, and its event manager with typed bindings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using org.ElvoMex.Tools;
using UnityEngine;

namespace org.ElvoMex.Core.Settings
{
	public static class Model
	{
		private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		static Model()
		{
			EngineLoop.Resetting += () =>
			{
				s_values.Clear();
				EventManager = new EventManager();
			};
		}

		public static EventManager EventManager { get; private set; } = new EventManager();

		public static void Set(string key, object value)
		{
			if (s_values.TryGetValue(key, out var old) && Equals(old, value))
				return;
			s_values[key] = value;
			Refresh(key);
		}

		public static void Refresh(string key) => EventManager.Invoke(Constants.OnChanged(key), s_values.GetValueOrDefault(key));

		public static T Get<T>(string key, T def = default)
		{
			if (!s_values.TryGetValue(key, out var value) || value == null)
				return def;
			return EventManager.TryConvert(value, typeof(T), out var converted) ? (T)converted : def;
		}

		public static int GetInt(string key, int def = 0) => Get(key, def);

		public static long GetLong(string key, long def = 0L) => Get(key, def);

		public static bool GetBool(string key, bool def = false) => Get(key, def);

		public static string GetString(string key, string def = null) => Get(key, def);
	}

	public class EventManager
	{
		private readonly Dictionary<string, List<Delegate>> _handlers = new Dictionary<string, List<Delegate>>();

		public event Action<string, object[]> Invoked;

		public void Bind(string name, Action handler) => Add(name, handler);
		public void Bind<T>(string name, Action<T> handler) => Add(name, handler);
		public void Bind<T1, T2>(string name, Action<T1, T2> handler) => Add(name, handler);

		public void UnBind(string name, Action handler) => Remove(name, handler);
		public void UnBind<T>(string name, Action<T> handler) => Remove(name, handler);
		public void UnBind<T1, T2>(string name, Action<T1, T2> handler) => Remove(name, handler);

		internal void Add(string name, Delegate handler)
		{
			if (!_handlers.TryGetValue(name, out var list))
				_handlers[name] = list = new List<Delegate>();
			list.Add(handler);
		}

		internal void Remove(string name, Delegate handler)
		{
			if (_handlers.TryGetValue(name, out var list))
				list.Remove(handler);
		}

		public void Invoke(string name, params object[] args)
		{
			Invoked?.Invoke(name, args);
			if (!_handlers.TryGetValue(name, out var list))
				return;
			foreach (var handler in list.ToList())
			{
				var parameters = handler.GetType().GetMethod("Invoke").GetParameters();
				var values = parameters.Select((p, i) => i < args.Length && TryConvert(args[i], p.ParameterType, out var v)
					? v
					: p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
				try
				{
					handler.DynamicInvoke(values);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		internal static bool TryConvert(object value, Type type, out object converted)
		{
			converted = value;
			if (value == null || type.IsInstanceOfType(value))
				return true;
			try
			{
				if (type.IsEnum)
					converted = value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
				else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
					converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				else
					return false;
				return true;
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException)
			{
				return false;
			}
		}
	}
}

namespace org.ElvoMex.Tools
{
	public static class Constants
	{
		public static string OnChanged(string key) => "On" + key + "Changed";
	}
}
