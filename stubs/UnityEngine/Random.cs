// Stand-in for UnityEngine's Random on a System.Random: integer Range excludes max, float Range
// includes both ends.
namespace UnityEngine
{
    public static class Random
    {
        private const int Steps = 1 << 24;
        private static readonly System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (generator.Next(Steps + 1) / (float)Steps);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (minInclusive < maxExclusive)
            {
                return minInclusive + (int)(generator.NextDouble() * ((long)maxExclusive - minInclusive));
            }
            // Reversed bounds: Unity returns a value in (max, min].
            return maxExclusive + 1 + (int)(generator.NextDouble() * ((long)minInclusive - maxExclusive));
        }
    }
}
