// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, TrailRenderer) and
// the legacy ParticleEmitter: rendering is not done; they hold their values.
namespace UnityEngine {
    public class Renderer : Component {
        Material shared;
        bool ownsMaterial;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial {
            get { return shared; }
            set { shared = value; ownsMaterial = false; }
        }

        // The first read makes this renderer's own copy of the shared material (a new blank one if
        // there is none); from then on sharedMaterial is that copy. Setting it takes the given one.
        public Material material {
            get {
                if (!ownsMaterial) {
                    shared = shared == null ? new Material() : new Material(shared) { name = shared.name + " (Instance)" };
                    ownsMaterial = true;
                }
                return shared;
            }
            set { sharedMaterial = value; }
        }

        // A unit cube centred on the transform, scaled by its world scale.
        public Bounds bounds {
            get {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }

        // An instantiated copy shares the source's material until its own first read of material.
        protected internal override void EngineAfterCopy() { ownsMaterial = false; }
    }

    public class MeshRenderer : Renderer {
    }

    public class SkinnedMeshRenderer : Renderer {
    }

    public class TrailRenderer : Renderer {
        public float time = 5f;
    }

    public class ParticleEmitter : Component {
        public bool emit = true;
        public float minEnergy = 3f, maxEnergy = 3f;
        public Vector3 worldVelocity;
    }
}
