// Stand-in for Unity's Random (UnityEngine): seeded random numbers backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min included, max excluded; min when they are equal; in (max, min] when min > max.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return rng.Next(min, max);
            return (int)(min - rng.NextInt64(0, (long)min - max));
        }
    }
}
