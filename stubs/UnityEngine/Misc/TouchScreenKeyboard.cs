// Stand-in for Unity's TouchScreenKeyboard: the on-screen keyboard, typed into by the host.
namespace UnityEngine {
    public class TouchScreenKeyboard {
        static TouchScreenKeyboard last;

        public string text;
        public bool active;
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
            last = new TouchScreenKeyboard { text = text ?? "", active = true };
            return last;
        }

        // Whether the keyboard opened last waits for typing.
        public static bool HostIsOpen { get { return last != null && last.active; } }

        // Gives the keyboard opened last its text and closes it as done; nothing without one.
        public static void HostType(string text) {
            if (last == null) return;
            last.text = text;
            last.done = true;
            last.active = false;
        }
    }
}
