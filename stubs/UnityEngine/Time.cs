// Stand-in for the engine's Time: the game clock, advanced only by Engine.Step (the host steps it
// in real time, tests step a simulated clock).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Clock;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;

        /// <summary>Seconds of game time since the engine started (or was last reset).</summary>
        public static float time { get { return (float)s_Clock; } }

        /// <summary>Seconds the current frame advanced the clock by.</summary>
        public static float deltaTime { get { return s_DeltaTime; } }

        public static int frameCount { get { return s_FrameCount; } }
    }
}
