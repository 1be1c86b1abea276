// Stand-in for the Unity player's host side: the scenes in build order, prefab assets, the frame
// loop and the settings; the example program and the tests drive the engine through it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public static class EngineHost {
        public static float FrameStep = 1f / 30f;
        public static bool Offline;
        public static SystemLanguage SystemLanguage = SystemLanguage.English;
        public static bool QuitRequested;
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static string pendingLoad;

        // Frames run since Reset.
        public static int Frame { get { return Time.frameCount; } }

        public static void RegisterScene(string name, Action build) {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void ClearScenes() { scenes.Clear(); }

        // Destroys the scene objects not kept by DontDestroyOnLoad and builds the scene. Awake and
        // OnEnable of what the build adds run when it returns, in creation order.
        public static void LoadNow(string name) {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLoad = null;
            foreach (GameObject g in Engine.objects.ToArray()) {
                if (!g.destroyed && g.transform.parent == null && !g.IsAsset && !g.keep) Engine.DestroyNow(g);
            }
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            Engine.building = true;
            try {
                scenes[index].Value();
            } finally {
                Engine.building = false;
            }
            Engine.WakeDeferred();
        }

        // A prefab root: in no scene, never awakened, updated, found or unloaded. Objects parented
        // under it are assets too; Instantiate makes scene objects of it.
        public static GameObject CreateAsset(string name) {
            return new GameObject(name) { asset = true };
        }

        public static void Step(int frames = 1) {
            for (int i = 0; i < frames; i++) {
                Input.EngineBeginFrame();
                Time.EngineAdvance(FrameStep);
                foreach (MonoBehaviour b in Engine.Scripts()) {
                    if (b.started || !b.awake || !Runs(b)) continue;
                    b.started = true;
                    object routine;
                    Engine.Invoke(b, "Start", false, null, out routine);
                    if (routine is IEnumerator e) Engine.StartCoroutine(b, e, null);
                }
                Physics.EngineTriggers();
                Run("Update");
                Engine.StepCoroutines();
                foreach (GameObject g in Engine.objects.ToArray()) {
                    foreach (Component c in g.components.ToArray()) {
                        if (!c.awake || c.destroyed || !g.Live || (c is Behaviour be && !be.enabledFlag)) continue;
                        try {
                            c.EngineUpdate();
                        } catch (Exception e) {
                            Debug.LogError(e);
                        }
                    }
                }
                Run("LateUpdate");
                GUI.EngineBeginOnGUI();
                Run("OnGUI");
                Engine.DestroyDue();
                if (pendingLoad != null) LoadNow(pendingLoad);
            }
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabledFlag && b.go.Live; }

        static void Run(string message) {
            foreach (MonoBehaviour b in Engine.Scripts()) {
                if (b.started && Runs(b)) Engine.Call(b, message);
            }
        }

        // SendMessage (DontRequireReceiver) to every active scene object, e.g. OnApplicationPause.
        public static void SendToAll(string message, object value) {
            foreach (GameObject g in Engine.objects.ToArray()) {
                if (g.Live) g.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Every scene GameObject, active or not, in creation order.
        public static List<GameObject> SceneObjects() { return Engine.objects.FindAll(g => !g.IsAsset); }

        // For tests: forgets every object (assets too) without callbacks and resets the engine state.
        public static void Reset() {
            Engine.Reset();
            scenes.Clear();
            pendingLoad = null;
            Time.EngineReset();
            Physics.EngineReset();
            LayerMask.EngineReset();
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            FrameStep = 1f / 30f;
            QuitRequested = false;
            Offline = false;
            SystemLanguage = SystemLanguage.English;
        }
    }
}
