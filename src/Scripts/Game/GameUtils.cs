using System.Globalization;

namespace RocketGame
{
	public static class GameUtils
	{
		public static string FormatValue(long value)
		{
			// value is in hundredths. 12345 gives "123.45" and -5 gives "-0.05", always with a
			// dot.
			return (value / 100m).ToString("0.00", CultureInfo.InvariantCulture);
		}

		public static string GetFormattedValueString(long value, string currency)
		{
			// A null or empty currency gives the number alone.
			return string.IsNullOrEmpty(currency) ? FormatValue(value) : $"{FormatValue(value)} {currency}";
		}

		public static string FormatMonospace(string text, int size)
		{
			// TextMeshPro's mspace tag gives every character the same advance, so changing digits
			// don't shift the text.
			return $"<mspace={size}>{text}</mspace>";
		}
	}
}
