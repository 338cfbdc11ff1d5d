// A plain stand-in for the Unity engine: application paths and platform, time and logging.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer,
    }

    /// <summary>
    /// dataPath is the folder holding Resources (the program's folder unless set).
    /// persistentDataPath is the writable save folder, created on first use; tests and the example
    /// point it elsewhere. platform is the machine's own unless the host sets it.
    /// </summary>
    public static class Application
    {
        private static string s_persistentDataPath;

        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static string persistentDataPath
        {
            get
            {
                string path = s_persistentDataPath ?? Path.Combine(dataPath, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
            set { s_persistentDataPath = value; }
        }

        public static RuntimePlatform platform { get; set; } =
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer :
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
    }

    /// <summary>Set by EngineHost.Frame: deltaTime is the frame's length, time the sum so far.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>Writes to the console: messages to standard output, warnings and errors to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}
