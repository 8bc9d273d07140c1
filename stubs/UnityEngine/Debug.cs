// Stand-in for the Unity engine (UnityEngine): logging to standard output, called members only.
using System;

namespace UnityEngine
{
    /// <summary>An error raised by the engine or by scripts.</summary>
    public class UnityException : Exception
    {
        /// <summary>An exception with that message.</summary>
        public UnityException(string message) : base(message)
        {
        }
    }

    /// <summary>A logger that can be switched off.</summary>
    public interface ILogger
    {
        /// <summary>Kept only: the start prints every Debug line.</summary>
        bool logEnabled { get; set; }
    }

    /// <summary>The default logger behind Debug.</summary>
    public class Logger : ILogger
    {
        /// <summary>Kept only: the start prints every Debug line.</summary>
        public bool logEnabled { get; set; } = true;
    }

    /// <summary>
    /// Logging: each call prints one line to standard output (errors and warnings with a prefix).
    /// </summary>
    public static class Debug
    {
        private static readonly Logger defaultLogger = new Logger();

        /// <summary>The logger; its logEnabled is kept but silences nothing here.</summary>
        public static ILogger logger
        {
            get { return defaultLogger; }
        }

        /// <summary>Switches logging back on (EngineLoop.Reset).</summary>
        internal static void ResetLogger()
        {
            defaultLogger.logEnabled = true;
        }

        private static void Write(string prefix, object message)
        {
            Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }

        /// <summary>Prints the message.</summary>
        public static void Log(object message)
        {
            Write("", message);
        }

        /// <summary>Prints the formatted message.</summary>
        public static void LogFormat(string format, params object[] args)
        {
            Write("", string.Format(format, args));
        }

        /// <summary>Prints "Warning: " and the message.</summary>
        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        /// <summary>Prints "Error: " and the message.</summary>
        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        /// <summary>Prints "Error: " and the formatted message.</summary>
        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error: ", string.Format(format, args));
        }

        /// <summary>Prints the exception's type, message and the place it was thrown, on one line.</summary>
        public static void LogException(Exception exception)
        {
            string trace = exception.StackTrace ?? "";
            int end = trace.IndexOf('\n');
            string where = (end >= 0 ? trace.Substring(0, end) : trace).Trim();
            Write("Exception: ", exception.GetType().FullName + ": " + exception.Message + (where.Length > 0 ? " " + where : ""));
        }

        /// <summary>Pauses the editor: nothing to do here.</summary>
        public static void Break()
        {
        }
    }
}
