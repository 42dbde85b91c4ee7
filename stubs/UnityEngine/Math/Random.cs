// Stand-in for UnityEngine.Random: Range with Unity's bounds (float max inclusive, int max exclusive).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static float Range(float min, float max) { return min + (max - min) * (float)generator.NextDouble(); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float RandomRange(float min, float max) { return Range(min, max); }
        public static int RandomRange(int min, int max) { return Range(min, max); }
    }
}
