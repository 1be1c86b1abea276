// Stand-in for Unity's Instantiate copy (its serialization): copies a GameObject hierarchy with
// its components; references into the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    static class Cloner {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Copy(Object original, Vector3? position, Quaternion? rotation) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            foreach (var pair in pairs) {
                if (!(pair.Value is MonoBehaviour)) pair.Value.EngineAfterCopy();
            }
            foreach (GameObject g in copy.Subtree()) {
                if (g.Live) Engine.WakeObject(g);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map,
                                   List<KeyValuePair<Component, Component>> pairs) {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            g.activeFlag = source.activeFlag;
            Transform t = g.transform, st = source.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            t.SetParentRaw(parent);
            map[source] = g;
            map[st] = t;
            foreach (Component c in source.components) {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.children) CopyTree(child.gameObject, t, map, pairs);
            return g;
        }

        // MonoBehaviours: their serialized fields, deep as Unity's serializer does. Engine
        // components: all their fields, shallow.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
            bool script = from is MonoBehaviour;
            Type stop = script ? typeof(MonoBehaviour) : typeof(Component);
            for (Type t = from.GetType(); t != stop; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(Fields)) {
                    if (!script) f.SetValue(to, Remap(f.GetValue(from), map));
                    else if (Serialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
        }

        static bool Serialized(FieldInfo f) {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                && SerializedType(f.FieldType);
        }

        static bool SerializedType(Type t) {
            if (t.IsArray) return t.GetArrayRank() == 1 && SerializedType(t.GetElementType());
            // Nested containers such as List<List<int>> or List<int[]> count as serialized here,
            // but Unity's serializer skips nested container types.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializedType(t.GetGenericArguments()[0]);
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && t.Assembly != typeof(object).Assembly;
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            Object copy;
            return value is Object o && map.TryGetValue(o, out copy) ? copy : value;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map) {
            // A null field of a serializable class stays null in the copy here. Unity's serializer
            // has no null for such classes and gives the copy a new default instance.
            if (value == null || value is Object) return Remap(value, map);
            Type t = value.GetType();
            if (value is Array a) {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list && t.IsGenericType) {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object e in list) n.Add(CopyValue(e, map));
                return n;
            }
            if (t.IsValueType || t == typeof(string)) return value;
            object copy = Activator.CreateInstance(t, true);
            for (Type b = t; b != typeof(object); b = b.BaseType) {
                foreach (FieldInfo f in b.GetFields(Fields)) {
                    if (Serialized(f)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                }
            }
            return copy;
        }
    }
}
