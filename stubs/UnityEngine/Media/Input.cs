// Stand-in for Unity's Input: the mouse and keys the host sets; no touches and no tilt on a desktop.
using System.Collections.Generic;

namespace UnityEngine {
    public struct Touch {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input {
        // What the host holds now, what the frame sees, and what the previous frame saw.
        static Vector3 hostMouse, frameMouse;
        static readonly bool[] hostButtons = new bool[3], buttons = new bool[3], lastButtons = new bool[3];
        static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(),
            lastKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return frameMouse; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static int touchCount { get { return 0; } }
        public static bool multiTouchEnabled { get; set; }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }

        // Screen pixels, y up from the bottom (as Unity's mousePosition).
        public static void HostSetMouse(float x, float y) { hostMouse = new Vector3(x, y, 0f); }
        public static void HostSetButton(int button, bool down) { hostButtons[button] = down; }

        public static void HostSetKey(KeyCode key, bool down) {
            if (down) hostKeys.Add(key); else hostKeys.Remove(key);
        }

        public static void HostReset() {
            hostMouse = frameMouse = Vector3.zero;
            for (int i = 0; i < 3; i++) hostButtons[i] = buttons[i] = lastButtons[i] = false;
            hostKeys.Clear(); keys.Clear(); lastKeys.Clear();
        }

        // Start of a frame: the host's state becomes this frame's; the old one makes the Down/Up edges.
        internal static void EngineBeginFrame() {
            frameMouse = hostMouse;
            for (int i = 0; i < 3; i++) {
                lastButtons[i] = buttons[i];
                buttons[i] = hostButtons[i];
            }
            lastKeys.Clear(); lastKeys.UnionWith(keys);
            keys.Clear(); keys.UnionWith(hostKeys);
        }
    }
}
