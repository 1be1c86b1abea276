// Stand-in for Unity's Component and Behaviour: what is attached to a GameObject, with the hooks
// that the engine-side components (renderers, audio, animation) use.
using System;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject go;
        internal bool awake;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public Renderer renderer { get { return go.renderer; } }
        public Collider collider { get { return go.collider; } }
        public AudioSource audio { get { return go.audio; } }
        public Animation animation { get { return go.animation; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public GUIText guiText { get { return go.guiText; } }
        public Camera camera { get { return go.camera; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }

        public bool CompareTag(string tag) { return go.tag == tag; }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { go.BroadcastMessage(methodName, value, options); }

        // Once, when the component first becomes awake (its GameObject active in a scene).
        protected internal virtual void EngineAwake() { }

        // Every frame after the coroutines, while the GameObject is active (and a Behaviour enabled).
        protected internal virtual void EngineUpdate() { }

        // On a copy made by Instantiate, after its fields were copied and remapped.
        protected internal virtual void EngineAfterCopy() { }
    }

    public class Behaviour : Component {
        internal bool enabledFlag = true;

        // A script gets OnEnable/OnDisable when this changes on an awake, active object.
        public bool enabled {
            get { return enabledFlag; }
            set {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour b && awake && go.Live) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }
}
