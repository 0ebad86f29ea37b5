// Stand-in for the Unity engine: Time, advanced by the frame loop in fixed steps of game time.
namespace UnityEngine
{
    public static class Time
    {
        public const float FixedDeltaTime = 1f / 30f;

        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        public static float deltaTime
        {
            get { return FixedDeltaTime * timeScale; }
        }

        // Game time: the loop runs faster than the clock, and what waits on time waits on it.
        public static float realtimeSinceStartup
        {
            get { return time; }
        }

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
