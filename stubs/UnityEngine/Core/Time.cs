// Stand-in for Unity's Time (UnityEngine): frame time, advanced by Host.Step.
namespace UnityEngine
{
    public static class Time
    {
        // Kept in double so long runs do not drift; read as float like Unity's.
        internal static double exactTime;

        public static float time
        {
            get { return (float)exactTime; }
        }

        public static float unscaledTime
        {
            get { return (float)exactTime; }
        }

        public static float deltaTime { get; private set; }

        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            exactTime += delta;
            deltaTime = delta;
            frameCount++;
        }

        internal static void Reset()
        {
            exactTime = 0;
            deltaTime = 0f;
            frameCount = 0;
        }
    }
}
