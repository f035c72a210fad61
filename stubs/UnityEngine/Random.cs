// Stand-in for UnityEngine.Random: Unity's random numbers, drawn from System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		// In [0, 1], both ends included.
		public static float value
		{
			get { return (float)rng.Next(int.MaxValue) / (int.MaxValue - 1); }
		}

		// Both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// The maximum is excluded; an empty range gives min.
		public static int Range(int min, int max)
		{
			if (max > min) return rng.Next(min, max);
			if (max < min) return max + 1 + rng.Next(min - max);
			return min;
		}
	}
}
