// Stand-in for UnityEngine.Random (Unity is not available here): repeatable pseudo-random numbers.
namespace UnityEngine
{
    // One generator, seeded with 0 at start, so every run gives the same sequence.
    public static class Random
    {
        private static int s_Seed;
        private static System.Random s_Rng = new System.Random(0);

        public static int seed
        {
            get { return s_Seed; }
            set { Reset(value); }
        }

        internal static void Reset(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        // In [0, 1], both ends included.
        public static float value
        {
            get { return (float)(s_Rng.Next() / (double)(int.MaxValue - 1)); }
        }

        // max is exclusive; returns min when min == max. When min > max the result is in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return s_Rng.Next(min, max);
            return (int)(max + 1L + (long)(s_Rng.NextDouble() * ((long)min - max)));
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = insideUnitSphere;
                    float sqr = p.sqrMagnitude;
                    if (sqr > 1e-4f) return p / (float)System.Math.Sqrt(sqr);
                }
            }
        }

        public static Quaternion rotation
        {
            get { return rotationUniform; }
        }

        public static Quaternion rotationUniform
        {
            get
            {
                // Uniform random unit quaternion (Shoemake).
                double u1 = s_Rng.NextDouble();
                double u2 = s_Rng.NextDouble() * 2.0 * System.Math.PI;
                double u3 = s_Rng.NextDouble() * 2.0 * System.Math.PI;
                double a = System.Math.Sqrt(1.0 - u1);
                double b = System.Math.Sqrt(u1);
                return new Quaternion((float)(a * System.Math.Sin(u2)), (float)(a * System.Math.Cos(u2)),
                    (float)(b * System.Math.Sin(u3)), (float)(b * System.Math.Cos(u3)));
            }
        }
    }
}
