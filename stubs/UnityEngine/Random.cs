// Stand-in for UnityEngine.Random (Unity is not available here): repeatable pseudo-random numbers.
namespace UnityEngine
{
    // One generator, seeded with 0 at start, so every run gives the same sequence.
    public static class Random
    {
        private static System.Random s_Rng = new System.Random(0);

        internal static void Reset(int seed)
        {
            s_Rng = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); }
        }

        // max is exclusive; returns min when min == max.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return s_Rng.Next(min, max);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
