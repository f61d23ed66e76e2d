using org.ElvoMex.Tools.Anims.AnimCore;

namespace RocketGame.UI.Players
{
	/// <summary>
	/// Entry point RocketPlayer calls on device input.
	/// </summary>
	public class RocketPlayerInputAnim : AxAnim
	{
		public void Show()
		{
			Play();
		}
	}
}
