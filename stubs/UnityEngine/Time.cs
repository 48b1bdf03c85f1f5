// Stand-in for UnityEngine.Time: the host's frame clock (see Host.Step).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        static double clock, unscaledClock; // summed in double so n frames of dt give n*dt

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime = (float)(unscaledClock += dt);
            // fixedDeltaTime is overwritten each frame with the scaled frame step; in Unity it
            // keeps the interval it was set to.
            deltaTime = fixedDeltaTime = dt * timeScale;
            time = (float)(clock += deltaTime);
        }

        internal static void Clear()
        {
            deltaTime = time = unscaledDeltaTime = unscaledTime = 0f;
            fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; clock = unscaledClock = 0;
        }
    }
}
