// Stand-in for Unity's Screen: a portrait screen of a size the host sets (640x960 by default).
namespace UnityEngine {
    public static class Screen {
        static int w = 640, h = 960;

        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static float dpi { get { return 160f; } }

        // Only kept: nothing turns.
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static void HostSetSize(int width, int height) { w = width; h = height; }
    }
}
