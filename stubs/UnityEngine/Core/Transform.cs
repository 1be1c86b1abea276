// Stand-in for Unity's Transform: a parent/child hierarchy with local and world position,
// rotation and scale.
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Setting it keeps the world position, rotation and scale.
        public Transform parent {
            get { return parentT; }
            set {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Engine.ChangeActive(gameObject, () => {
                    SetParentRaw(value);
                    position = p;
                    rotation = r;
                    localScale = value == null ? s : Divide(s, value.lossyScale);
                });
            }
        }

        internal void SetParentRaw(Transform p) {
            if ((object)parentT != null) parentT.children.Remove(this);
            parentT = p;
            if ((object)p != null) p.children.Add(this);
        }

        public Vector3 position {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// This is the component-wise product of the chain of local scales. Unity derives
        /// lossyScale from the world matrix, so the two differ when a child is rotated under a
        /// non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 point) {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentT == null ? p : parentT.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 p = parentT == null ? point : parentT.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        // A zero scale gives 0 on that axis.
        static Vector3 Divide(Vector3 a, Vector3 b) {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self) {
            Quaternion q = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }

        public int childCount { get { return children.Count; } }

        public int GetChildCount() { return children.Count; }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here, while Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
    }
}
