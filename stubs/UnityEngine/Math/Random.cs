// Stand-in for Unity's Random: seedable random numbers with Unity's range rules.
namespace UnityEngine {
    public static class Random {
        static int currentSeed = System.Environment.TickCount;
        static System.Random rng = new System.Random(currentSeed);

        public static int seed {
            get { return currentSeed; }
            set { currentSeed = value; rng = new System.Random(value); }
        }

        // In [0, 1], both ends included.
        public static float value { get { return rng.Next(0, 16777217) / 16777216f; } }

        // Both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // max excluded; min when the range is empty.
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }
}
