// Stand-in for Unity's Debug: log lines on the console ("Log: …", "Warning: …", "Error: …").
namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) { Write("Log", message); }
        /// <summary>
        /// The context is ignored here; Unity uses it only to link the entry to that object.
        /// </summary>
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }

        static void Write(string kind, object message) {
            System.Console.Out.WriteLine(kind + ": " + (message == null ? "Null" : message.ToString()));
            System.Console.Out.Flush();
        }
    }
}
