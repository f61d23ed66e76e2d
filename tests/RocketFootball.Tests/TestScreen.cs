using System.IO;
using System.Linq;
using RocketFootball.Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RocketFootball.Tests
{
	// The example's host with its screen, driven by the same commands as standard input.
	internal sealed class TestScreen
	{
		private readonly StringWriter _out = new StringWriter();

		public TestScreen(int playersCount = 2, bool rocket = false)
		{
			// The rocket flag selects the screen that the RocketKf paths read from.
			Host = new ScreenHost(playersCount, _out, rocket);
		}

		public ScreenHost Host { get; }

		// runs the commands and returns what they printed
		public string Run(string script)
		{
			// Clears earlier output so the result holds only this script's output.
			_out.GetStringBuilder().Clear();
			Host.Run(script);
			return _out.ToString();
		}

		// the line that "show" printed for the object at the path, or null when it showed nothing
		public string Show(string path) =>
			Run("show").Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2);
	}
}
