// Stand-in for Unity's object world: the live GameObjects, script methods called by name
// (messages), Awake/OnEnable/OnDisable/OnDestroy, destruction and coroutines. EngineHost runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    static class Engine {
        internal const float Epsilon = 1e-4f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Component> deferred = new List<Component>();
        internal static bool building;
        static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> methods = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();
        static readonly List<MethodInfo> none = new List<MethodInfo>();

        // The methods of that name, public or not, on the script's class and its bases below
        // MonoBehaviour, the most derived first.
        static List<MethodInfo> Methods(Type type, string name) {
            Dictionary<string, List<MethodInfo>> byName;
            if (!methods.TryGetValue(type, out byName)) {
                byName = new Dictionary<string, List<MethodInfo>>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) {
                    foreach (MethodInfo m in t.GetMethods(flags)) {
                        List<MethodInfo> list;
                        if (!byName.TryGetValue(m.Name, out list)) byName[m.Name] = list = new List<MethodInfo>();
                        list.Add(m);
                    }
                }
                methods[type] = byName;
            }
            List<MethodInfo> found;
            return byName.TryGetValue(name, out found) ? found : none;
        }

        // Calls the script's method of that name: with the value when one is given and the method
        // takes it, else a method without parameters. An exception in it is logged, as Unity does.
        internal static bool Invoke(MonoBehaviour b, string name, bool hasValue, object value, out object result) {
            result = null;
            MethodInfo call = null;
            object[] args = null;
            foreach (MethodInfo m in Methods(b.GetType(), name)) {
                ParameterInfo[] ps = m.GetParameters();
                Type p = ps.Length == 1 ? ps[0].ParameterType : null;
                if (hasValue && p != null && (value == null ? !p.IsValueType : p.IsInstanceOfType(value))) {
                    call = m;
                    args = new object[] { value };
                    break;
                }
                if (ps.Length == 0 && call == null) call = m;
            }
            if (call == null) return false;
            try {
                result = call.Invoke(b, args);
            } catch (TargetInvocationException e) {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void Call(MonoBehaviour b, string name) {
            object result;
            Invoke(b, name, false, null, out result);
        }

        // SendMessage/BroadcastMessage: every script of the active object(s), enabled or not.
        internal static void Send(GameObject target, string name, bool hasValue, object value, SendMessageOptions options, bool broadcast) {
            bool received = false;
            foreach (GameObject g in broadcast ? target.Subtree() : new List<GameObject> { target }) {
                if (!g.Live) continue;
                foreach (Component c in g.components.ToArray()) {
                    object result;
                    if (c is MonoBehaviour b && !b.destroyed && Invoke(b, name, hasValue, value, out result)) received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // First activation of a component in a scene: EngineAwake, then a script's Awake and OnEnable.
        // Deferred while the host builds a scene.
        internal static void Wake(Component c) {
            if (c.awake) return;
            if (building) {
                if (!deferred.Contains(c)) deferred.Add(c);
                return;
            }
            c.awake = true;
            try {
                c.EngineAwake();
            } catch (Exception e) {
                Debug.LogError(e);
            }
            if (c is MonoBehaviour b) {
                Call(b, "Awake");
                if (b.enabledFlag && !b.destroyed && b.go.Live) Call(b, "OnEnable");
            }
        }

        internal static void WakeDeferred() {
            List<Component> list = EngineFirst(deferred);
            deferred.Clear();
            foreach (Component c in list) {
                if (!c.destroyed && c.go.Live) Wake(c);
            }
        }

        // Engine components wake before the scripts, as Unity's do.
        static List<Component> EngineFirst(List<Component> components) {
            List<Component> list = components.FindAll(c => !(c is MonoBehaviour));
            list.AddRange(components.FindAll(c => c is MonoBehaviour));
            return list;
        }

        // The object became active in a scene.
        internal static void WakeObject(GameObject g) {
            foreach (Component c in EngineFirst(g.components)) {
                if (!g.Live) return;
                if (!c.awake) Wake(c);
                else if (c is MonoBehaviour b && b.enabledFlag) Call(b, "OnEnable");
            }
        }

        // The object stopped being active in a scene: OnDisable, and its coroutines stop.
        internal static void SleepObject(GameObject g) {
            foreach (Component c in g.components.ToArray()) {
                if (c.awake && c is MonoBehaviour b && b.enabledFlag) Call(b, "OnDisable");
            }
            foreach (Coroutine co in coroutines) {
                if (ReferenceEquals(co.owner.go, g)) co.done = true;
            }
        }

        // Runs a change of active state, parent or asset status, then wakes or puts to sleep each
        // object of the hierarchy whose running state changed.
        internal static void ChangeActive(GameObject root, Action change) {
            List<GameObject> tree = root.Subtree();
            bool[] was = tree.ConvertAll(g => g.Live).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++) {
                bool now = tree[i].Live;
                if (now && !was[i]) WakeObject(tree[i]);
                else if (!now && was[i]) SleepObject(tree[i]);
            }
        }

        // A GameObject goes with its children: OnDisable where it was active, OnDestroy where awake.
        internal static void DestroyNow(Object o) {
            if (!o) return;
            var g = o as GameObject;
            if ((object)g != null) {
                List<GameObject> tree = g.Subtree();
                foreach (GameObject x in tree) {
                    if (x.Live) SleepObject(x);
                }
                foreach (GameObject x in tree) {
                    foreach (Component c in x.components.ToArray()) {
                        if (c.awake && c is MonoBehaviour b) Call(b, "OnDestroy");
                    }
                }
                g.transform.SetParentRaw(null);
                foreach (GameObject x in tree) {
                    objects.Remove(x);
                    x.destroyed = true;
                    foreach (Component c in x.components) c.destroyed = true;
                }
            } else if (o is Component c) {
                if (c is Transform) return;
                if (c.awake && c is MonoBehaviour b) {
                    if (b.enabledFlag && c.go.Live) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            } else {
                o.destroyed = true;
            }
            foreach (Coroutine co in coroutines) {
                if (co.owner.destroyed) co.done = true;
            }
        }

        // End of frame: the Destroy calls whose time has come (and those their OnDestroy makes).
        internal static void DestroyDue() {
            for (int i = 0; i < pendingDestroys.Count; ) {
                if (pendingDestroys[i].Value <= Time.time + Epsilon) {
                    Object o = pendingDestroys[i].Key;
                    pendingDestroys.RemoveAt(i);
                    DestroyNow(o);
                } else {
                    i++;
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string method) {
            if (b.destroyed || !b.go.Live) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + b.go.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = b, routine = routine, method = method };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the routine to its next yield and notes what it waits for.
        static void Advance(Coroutine c) {
            c.lastFrame = Time.frameCount;
            c.waitFor = null;
            c.waitUntil = 0f;
            bool more = false;
            try {
                more = c.routine.MoveNext();
            } catch (Exception e) {
                Debug.LogError(e);
            }
            if (!more || c.done) {
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
            else if (y is WWW || y is Coroutine) c.waitFor = y;
        }

        // null or a number: next frame; WaitForSeconds: scaled time; WWW: until done; Coroutine: until it ends.
        internal static void StepCoroutines() {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.done || c.lastFrame == Time.frameCount) continue;
                if (c.owner.destroyed || !c.owner.go.Live) {
                    c.done = true;
                    continue;
                }
                if (Time.time + Epsilon < c.waitUntil) continue;
                if (c.waitFor is WWW www && !www.isDone) continue;
                if (c.waitFor is Coroutine other && !other.done) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Every script of the scene objects, in creation order (a snapshot for one phase of a frame).
        internal static List<MonoBehaviour> Scripts() {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects) {
                if (g.IsAsset) continue;
                foreach (Component c in g.components) {
                    if (c is MonoBehaviour b) list.Add(b);
                }
            }
            return list;
        }

        // Forgets every object without callbacks (for tests).
        internal static void Reset() {
            foreach (GameObject g in objects) {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            deferred.Clear();
            building = false;
        }
    }
}
