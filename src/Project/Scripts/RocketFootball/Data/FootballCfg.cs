
/*
 * Shared timing constants for the football drop animations, plus counter-time helpers that return
 * a fixed 0.5 whatever rate or value is passed.
 */
namespace RocketFootball.Data
{
    public static class FootballCfg
    {
        public const float TimeManFly = 0.65f;
        public const float TimeManFlyMax = 0.95f;
        public const float TimeShowWin = 1.0f;
        public const float TimeManStay = 1.5f;
        public const float TimeBallFly = 0.95f;

        public const float CameraFOVChangeAspect = 1.3f;

        public static float GetTimeCounterFromRate(float rate)
        {
            return 0.5f;
        }

        public static float GetTimeCounterFromValue(float rate)
        {
            return 0.5f;
        }
    }
}
