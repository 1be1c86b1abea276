// Stand-in for Unity's Object: name, instance id, destroyed objects that compare equal to null,
// Destroy (at the end of the frame), DontDestroyOnLoad, Instantiate and the Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        static int lastId;
        readonly int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public override int GetHashCode() { return id; }

        public override bool Equals(object other) {
            return other is Object o ? this == o : other == null && destroyed;
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b) {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        // Takes effect at the end of the frame in which t seconds (scaled time) have passed.
        public static void Destroy(Object obj, float t) {
            if (obj) Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        // Keeps the object's whole hierarchy (from its root) across scene loads.
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.gameObject;
            if ((object)go != null) go.Root.keep = true;
        }

        public static Object Instantiate(Object original) {
            return Cloner.Copy(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return Cloner.Copy(original, position, rotation);
        }

        // The first active scene object of the type (GameObject or component).
        public static Object FindObjectOfType(Type type) {
            Object[] found = Find(type, true);
            return found.Length > 0 ? found[0] : null;
        }

        // An array whose element type is the asked type, so callers can cast it with `as T[]`.
        public static Object[] FindObjectsOfType(Type type) { return Find(type, false); }

        public static Object[] FindSceneObjectsOfType(Type type) { return Find(type, false); }

        static Object[] Find(Type type, bool first) {
            var found = new List<Object>();
            foreach (GameObject g in Engine.objects) {
                if (!g.Live) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (Component c in g.components) {
                    if (type.IsInstanceOfType(c)) found.Add(c);
                }
                if (first && found.Count > 0) break;
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }
}
