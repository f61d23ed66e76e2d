/*
 * Exposes the inherited animation config for editing before Play, and reports playing only when
 * Path exists and is running.
 */
using org.ElvoMex.Tools.Anims;

namespace RocketFootball.Animations
{
    public class AxScriptableAnimChangeable : AxScriptableAnim
    {
        public AnimConfig CFG => cfg;
        public bool IsPlaying => Path is { IsPlaying: true };
    }
}
