// Stand-in for UnityEngine.Random: Range(int, int) excludes the maximum (the minimum when max <= min),
// Range(float, float) includes it.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random sRandom = new System.Random();

		public static int seed
		{
			set { sRandom = new System.Random(value); }
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : sRandom.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)sRandom.NextDouble() * (max - min);
		}
	}
}
