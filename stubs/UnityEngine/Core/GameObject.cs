// Stand-in for Unity's GameObject: name, tag, layer, transform, components, active state, messages
// and the Find functions. Objects made with new are scene objects; the host can make assets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, asset, keep;
        readonly Transform t;

        /// <summary>
        /// Any string can be set as tag here, while Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) {
            this.name = name;
            t = new Transform();
            Attach(t);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeFlag; } }

        public bool activeInHierarchy {
            get { return activeFlag && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
        }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value) { Engine.ChangeActive(this, () => activeFlag = value); }

        public void SetActiveRecursively(bool state) {
            Engine.ChangeActive(this, () => {
                foreach (GameObject g in Subtree()) g.activeFlag = state;
            });
        }

        internal bool IsAsset { get { return asset || (t.parent != null && t.parent.gameObject.IsAsset); } }

        // A scene object that is not destroyed and is active in the hierarchy: it runs.
        internal bool Live { get { return !destroyed && activeInHierarchy && !IsAsset; } }

        internal GameObject Root { get { return t.parent == null ? this : t.parent.gameObject.Root; } }

        // This object and its descendants, depth first.
        internal List<GameObject> Subtree() {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) {
                var children = list[i].t.children;
                list.InsertRange(i + 1, children.ConvertAll(c => c.gameObject));
            }
            return list;
        }

        internal void Attach(Component c) {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Awake and OnEnable run at once on an active scene object (after the build in a scene build).
        public Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Live) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public Component GetComponent(string type) {
            return components.Find(c => c.GetType().Name == type);
        }

        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

        public Component[] GetComponents(Type type) {
            return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component GetComponentInChildren(Type type) {
            Component[] found = GetComponentsInChildren(type, false);
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
            var found = new List<Component>();
            foreach (GameObject g in Subtree()) {
                if (includeInactive || g.activeInHierarchy) found.AddRange(g.GetComponents(type));
            }
            return found.ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SendMessage(string methodName) { SendMessage(methodName, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, false, null, options, false); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, true, value, options, false); }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, false, null, options, true); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, true, value, options, true); }

        // The first active scene object with that name.
        public static GameObject Find(string name) {
            return Engine.objects.Find(g => g.Live && g.name == name);
        }

        /// <summary>
        /// An undefined tag just finds nothing and gives null in this stub, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.objects.Find(g => g.Live && g.tag == tag);
        }
    }
}
