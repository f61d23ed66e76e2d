/*
 * Pilot player states; the host's ParseValue turns these names into values.
 */
namespace RocketGame
{
	public enum EPilotPlayerStateType
	{
		Empty,
		Ready,
		Play,
		Win,
		WinInfo,
		Jp,
		NewBall
	}
}
