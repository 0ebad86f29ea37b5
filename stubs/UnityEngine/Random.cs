// Stand-in for the Unity engine: Random (the global pseudo-random number generator).
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator;

        private static System.Random Generator
        {
            get
            {
                if (generator == null)
                {
                    int seed;
                    string text = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
                    if (text != null && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out seed))
                    {
                        generator = new System.Random(seed);
                    }
                    else
                    {
                        generator = new System.Random();
                    }
                }
                return generator;
            }
        }

        public static float value { get { return Generator.Next(0, 16777217) / 16777216f; } }

        public static void InitState(int seed) { generator = new System.Random(seed); }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max) { return max <= min ? min : Generator.Next(min, max); }
    }
}
