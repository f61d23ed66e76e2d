using UnityEngine;

namespace RocketGame.Game
{
	public static class RocketCfg
	{
		// one second of counting for each 10.00 won, from 1 to 3 seconds
		public static float GetTimeCounterFromValue(long value)
		{
			return Mathf.Clamp(value / 1000f, 1f, 3f);
		}
	}
}
