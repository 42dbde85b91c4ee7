// Stand-in for UnityEngine.Debug: each log call prints one line to standard output and reaches
// Application.logMessageReceived; the drawing calls are the editor's and do nothing.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType type, string text, string stackTrace)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.WriteLine(prefix + text);
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message == null ? "Null" : message.ToString(), ""); }
        public static void LogError(object message) { Write(LogType.Error, message == null ? "Null" : message.ToString(), ""); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? ""); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
