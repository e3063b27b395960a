// Stand-in for the engine's Debug log: every message goes to standard output, warnings prefixed
// "[Warning] ", errors and exceptions "[Error] ".
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        public static void Log(object message)
        {
            Write(null, message);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("[Error] ", exception);
        }

        private static void Write(string prefix, object message)
        {
            lock (s_Lock)
            {
                Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
                Console.Out.Flush();
            }
        }
    }
}
