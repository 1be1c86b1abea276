// Stand-in for Unity's Time: advanced by EngineHost.Step by a fixed step times timeScale.
namespace UnityEngine {
    public static class Time {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        // Advances by the unscaled step, also while paused.
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void EngineAdvance(float step) {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void EngineReset() {
            time = deltaTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
