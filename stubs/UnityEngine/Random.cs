// Stand-in for UnityEngine.Random (Unity is not here): one System.Random behind Unity's calls.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Max is exclusive; when max <= min, min is returned.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
    }
}
