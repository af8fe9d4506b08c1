// Stand-in for the engine's console, application and clock: Debug writes to the console, Time is driven by Engine.Step.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public static partial class Application
    {
        // Host-only: set by Quit, cleared by Engine.Reset.
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// This only sets a flag for the host to read, where Unity's Quit shuts the player down.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class Time
    {
        internal static float _deltaTime;
        internal static bool _inFixedStep;

        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static int frameCount { get; internal set; }

        public static float deltaTime => _inFixedStep ? fixedDeltaTime : _deltaTime;
    }
}
