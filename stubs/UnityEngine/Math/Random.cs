// Stand-in for UnityEngine.Random: a seedable pseudo-random source with Unity's range rules.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Source = new System.Random();

        public static void InitState(int seed) { s_Source = new System.Random(seed); }

        // 0..1, both ends included.
        public static float value => s_Source.Next(0, 16777217) / 16777216f;

        // min included, max excluded; returns min when they are equal.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return s_Source.Next(minInclusive, maxExclusive);
            return s_Source.Next(maxExclusive + 1, minInclusive + 1);
        }

        // Both ends included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
    }
}
