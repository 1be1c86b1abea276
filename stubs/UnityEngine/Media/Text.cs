// Stand-in for Unity's text objects (TextMesh, GUIText, Font): they hold their text and font; nothing
// is drawn.
namespace UnityEngine {
    public class Font : Object {
        public Material material;
    }

    // A TextMesh is drawn by the MeshRenderer beside it (its material carries the colour).
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component {
        public string text = "";
        public Font font;
    }

    public class GUIText : Behaviour {
        public string text = "";
        public Font font;
        public Material material;
    }
}
