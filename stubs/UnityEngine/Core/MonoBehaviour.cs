// Stand-in for Unity's MonoBehaviour and its coroutines (Coroutine, YieldInstruction,
// WaitForSeconds): the frame loop (EngineHost) calls the scripts' message methods by name.
using System.Collections;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        internal bool started;
        public bool useGUILayout = true;

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine at once up to its first yield; the frame loop resumes it.
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value) {
            object routine;
            if (!Engine.Invoke(this, methodName, true, value, out routine) || !(routine is IEnumerator)) {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)routine, methodName);
        }

        // Stops the coroutines of this script that were started by that method name.
        public void StopCoroutine(string methodName) {
            foreach (Coroutine c in Engine.coroutines) {
                if (c.owner == this && c.method == methodName) c.done = true;
            }
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in Engine.coroutines) {
                if (c.owner == this) c.done = true;
            }
        }
    }

    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        internal int lastFrame;
        internal float waitUntil;
        internal object waitFor;
    }
}
