// Stand-in for Unity's Application: scene loading through the host's scenes, a desktop platform,
// the host's language and network settings, OpenURL that only logs, Quit that saves PlayerPrefs.
namespace UnityEngine {
    public static class Application {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }

        public static NetworkReachability internetReachability {
            get { return EngineHost.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // The scene loads at the end of the frame.
        public static void LoadLevel(string name) { EngineHost.pendingLoad = name; }

        public static void LoadLevel(int index) {
            if (index < 0 || index >= EngineHost.scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded.");
            else LoadLevel(EngineHost.scenes[index].Key);
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit() {
            PlayerPrefs.EngineQuit();
            EngineHost.QuitRequested = true;
        }
    }
}
