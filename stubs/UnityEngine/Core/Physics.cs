// Stand-in for Unity's physics (Collider, BoxCollider, Rigidbody, Physics, RaycastHit, LayerMask):
// box colliders as world-aligned boxes, trigger enters between them, and ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Collider : Component {
        public bool isTrigger;
        public bool enabled = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The world-aligned box around the 8 corners of the box put through the transform.
        public override Bounds bounds {
            get {
                var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++) {
                    var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                    b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
                }
                return b;
            }
        }
    }

    public class Rigidbody : Component {
        public bool isKinematic;
    }

    public struct RaycastHit {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        static int nextLayer;

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        // Unity's built-in layers; any other name gets the next number from 8 when first asked.
        public static int NameToLayer(string layerName) {
            if (layers.Count == 0) EngineReset();
            int layer;
            if (!layers.TryGetValue(layerName, out layer)) {
                if (nextLayer > 31) return -1;
                layers[layerName] = layer = nextLayer++;
            }
            return layer;
        }

        internal static void EngineReset() {
            layers.Clear();
            layers["Default"] = 0;
            layers["TransparentFX"] = 1;
            layers["Ignore Raycast"] = 2;
            layers["Water"] = 4;
            nextLayer = 8;
        }
    }

    public static class Physics {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<long> touching = new HashSet<long>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored[layer1, layer2]; }

        // The nearest box hit along the ray within the distance, on the layers of the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders()) {
                float t;
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !Hit(ray, c.bounds, out t)) continue;
                if (t < distance || (!found && t <= distance)) {
                    distance = t;
                    hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(t), distance = t };
                    found = true;
                }
            }
            return found;
        }

        // Slab test of the ray against the box; t is the entry distance (0 from inside).
        static bool Hit(Ray ray, Bounds b, out float t) {
            float near = 0f, far = float.PositiveInfinity;
            t = 0f;
            for (int i = 0; i < 3; i++) {
                float o = Axis(ray.origin, i), d = Axis(ray.direction, i), lo = Axis(b.min, i), hi = Axis(b.max, i);
                if (Math.Abs(d) < 1e-9f) {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            t = near;
            return true;
        }

        static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        // The enabled colliders of active scene objects.
        static List<Collider> Colliders() {
            var list = new List<Collider>();
            foreach (GameObject g in Engine.objects) {
                if (!g.Live) continue;
                foreach (Component c in g.components) {
                    if (c is Collider col && col.enabled) list.Add(col);
                }
            }
            return list;
        }

        // The rigidbody a collider moves with: its own or its nearest parent's.
        static Rigidbody Body(Collider c) {
            for (Transform t = c.transform; t != null; t = t.parent) {
                Rigidbody r = t.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        // Each frame: OnTriggerEnter(other) to both objects of each pair of colliders that overlap now
        // and did not in the last frame, at least one a trigger, layers not ignored, not on one body.
        internal static void EngineTriggers() {
            List<Collider> list = Colliders();
            Bounds[] bounds = list.ConvertAll(c => c.bounds).ToArray();
            var now = new HashSet<long>();
            var enters = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < list.Count; i++) {
                for (int j = i + 1; j < list.Count; j++) {
                    Collider a = list[i], b = list[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (!bounds[i].Intersects(bounds[j])) continue;
                    Rigidbody body = Body(a);
                    if (body != null && body == Body(b)) continue;
                    long key = Key(a, b);
                    now.Add(key);
                    if (!touching.Contains(key)) enters.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            }
            touching = now;
            foreach (var pair in enters) {
                Engine.Send(pair.Key.gameObject, "OnTriggerEnter", true, pair.Value, SendMessageOptions.DontRequireReceiver, false);
                Engine.Send(pair.Value.gameObject, "OnTriggerEnter", true, pair.Key, SendMessageOptions.DontRequireReceiver, false);
                // A collider switched off by a handler enters again when it comes back.
                if (!Usable(pair.Key) || !Usable(pair.Value)) touching.Remove(Key(pair.Key, pair.Value));
            }
        }

        static bool Usable(Collider c) { return !c.destroyed && c.enabled && c.gameObject.Live; }

        static long Key(Collider a, Collider b) {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return ((long)Math.Min(x, y) << 32) | (uint)Math.Max(x, y);
        }

        internal static void EngineReset() {
            Array.Clear(ignored, 0, ignored.Length);
            touching.Clear();
        }
    }
}
