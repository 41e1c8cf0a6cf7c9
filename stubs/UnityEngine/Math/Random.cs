// Stand-in for UnityEngine.Random: one seedable System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // System.Random is reseeded here, so a seed gives a different sequence from the one
            // Unity's own generator gives for that seed.
            generator = new System.Random(seed);
        }

        /// <summary>0..1, both ends included.</summary>
        public static float value => generator.Next(0, 16777217) / 16777216f;

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = generator.NextDouble() * 2.0 * Math.PI;
                double radius = Math.Sqrt(generator.NextDouble());
                return new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle)));
            }
        }

        /// <summary>min included, max excluded; min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return generator.Next(min, max);
            }
            if (max < min)
            {
                return min - generator.Next(0, min - max);
            }
            return min;
        }

        /// <summary>min and max both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
