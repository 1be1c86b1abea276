// Stand-in for Unity's Material, Texture and Texture2D: they hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
    public class Texture : Object {
        public int width, height;
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object {
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset = Vector2.zero;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        /// <summary>
        /// Unity's Material has no parameterless constructor and needs a shader; this one gives a
        /// white material with no texture.
        /// </summary>
        public Material() { }

        public Material(Material source) {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            colors = new Dictionary<string, Color>(source.colors);
        }

        // "_Color" is the main colour; other names are kept aside (black until set).
        public Color GetColor(string propertyName) {
            if (propertyName == "_Color") return color;
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.black;
        }

        public void SetColor(string propertyName, Color value) {
            if (propertyName == "_Color") color = value; else colors[propertyName] = value;
        }
    }
}
