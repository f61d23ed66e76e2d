// Stand-in for the ElvoMex framework's core helpers: Log (org.ElvoMex.Core), the colour and vector
// setters (org.ElvoMex.Core.Utils) and Text, the translated strings read from the project's strings file
// (org.ElvoMex.Core.Translation).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace org.ElvoMex.Core
{
	public static class Log
	{
		public static TextWriter Output { get; set; }

		public static void Debug(string message) => Write("debug", message);
		public static void Info(string message) => Write("info", message);
		public static void Error(string message) => Write("error", message);

		private static void Write(string level, string message) => (Output ?? Console.Out).WriteLine($"log {level}: {message}");
	}
}

namespace org.ElvoMex.Core.Utils
{
	public static class ValueExtensions
	{
		public static Color SetR(this Color color, float r) => new Color(r, color.g, color.b, color.a);
		public static Color SetG(this Color color, float g) => new Color(color.r, g, color.b, color.a);
		public static Color SetB(this Color color, float b) => new Color(color.r, color.g, b, color.a);
		public static Color SetA(this Color color, float a) => new Color(color.r, color.g, color.b, a);
		public static Vector3 SetX(this Vector3 vector, float x) => new Vector3(x, vector.y, vector.z);
		public static Vector3 SetZ(this Vector3 vector, float z) => new Vector3(vector.x, vector.y, z);
	}
}

namespace org.ElvoMex.Core.Translation
{
	public static class Text
	{
		private static Dictionary<string, string> s_strings;

		public static string Get(string key, params object[] args)
		{
			s_strings ??= JsonSerializer.Deserialize<Dictionary<string, string>>(
				File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Strings", "en.json")));
			return s_strings.TryGetValue(key, out var format) ? string.Format(CultureInfo.InvariantCulture, format, args) : key;
		}
	}

	public class TextFormatValue
	{
		private readonly long _value;

		public TextFormatValue(long value)
		{
			_value = value;
		}

		public override string ToString() => (_value / 100m).ToString("0.00", CultureInfo.InvariantCulture);
	}

	public class TextFormatTime
	{
		private readonly string _time;

		public TextFormatTime(string time)
		{
			_time = time;
		}

		public override string ToString() => _time;
	}
}
