// Stand-in for UnityEngine.Random: seeded random numbers with Unity's range rules, backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        // 0 to 1, both included.
        public static float value
        {
            get { return _random.Next(0, 16777217) / 16777216f; }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                        return v;
                }
            }
        }

        // max included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // max excluded; a reversed range is swapped.
        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            return min < max ? _random.Next(min, max) : _random.Next(max + 1, min + 1);
        }
    }
}
