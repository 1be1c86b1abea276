// Stand-in for Unity's Bounds: an axis-aligned box (centre and extents).
namespace UnityEngine {
    public struct Bounds {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p) {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        // Touching boxes intersect.
        public bool Intersects(Bounds o) {
            Vector3 lo = min, hi = max, olo = o.min, ohi = o.max;
            return lo.x <= ohi.x && hi.x >= olo.x && lo.y <= ohi.y && hi.y >= olo.y && lo.z <= ohi.z && hi.z >= olo.z;
        }

        public void Encapsulate(Vector3 p) {
            Vector3 lo = min, hi = max;
            SetMinMax(new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), Mathf.Min(lo.z, p.z)),
                      new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), Mathf.Max(hi.z, p.z)));
        }

        public void Encapsulate(Bounds b) {
            Encapsulate(b.min);
            Encapsulate(b.max);
        }

        /// <summary>
        /// SetMinMax is private in this stub, so callers cannot set a box from its corners, while
        /// Unity's Bounds.SetMinMax is public.
        /// </summary>
        void SetMinMax(Vector3 lo, Vector3 hi) {
            extents = (hi - lo) * 0.5f;
            center = lo + extents;
        }

        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }
}
