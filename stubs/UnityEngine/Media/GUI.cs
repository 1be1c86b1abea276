// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle): nothing is drawn; each call is
// recorded for the host, and a button is pressed in the frame the left mouse button goes down on it.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
    public class GUIStyle {
    }

    public class GUISkin {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI {
        // What OnGUI drew in the last frame, e.g. "Button [10,10,100,50] Read Config": the rect in
        // screen pixels (GUI.matrix applied, y down from the top), then the text or texture name.
        public static List<string> HostDrawn = new List<string>();

        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin = new GUISkin();

        public static bool Button(Rect position, string text) { return Button(position, text, skin.label); }

        public static bool Button(Rect position, string text, GUIStyle style) {
            Rect r = Record("Button", position, text);
            if (!Input.GetMouseButtonDown(0)) return false;
            Vector3 m = Input.mousePosition;
            return r.Contains(new Vector2(m.x, Screen.height - m.y));
        }

        public static void Box(Rect position, string text) { Record("Box", position, text); }

        public static void DrawTexture(Rect position, Texture image) {
            Record("DrawTexture", position, image == null ? "null" : image.name);
        }

        // Clears the last frame's record and the per-frame state (A1's frame loop calls it before OnGUI).
        internal static void EngineBeginOnGUI() {
            HostDrawn.Clear();
            color = Color.white;
            matrix = Matrix4x4.identity;
        }

        static Rect Record(string kind, Rect position, string text) {
            Vector3 a = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0f));
            Vector3 b = matrix.MultiplyPoint3x4(new Vector3(position.xMax, position.yMax, 0f));
            var r = new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
            HostDrawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} [{1:0.#},{2:0.#},{3:0.#},{4:0.#}] {5}",
                kind, r.x, r.y, r.width, r.height, text));
            return r;
        }
    }
}
