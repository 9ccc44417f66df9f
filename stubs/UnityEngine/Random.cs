// Stand-in for Unity's Random: a fixed-seed generator, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(1);

		// max excluded.
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

		// Both ends included.
		public static float Range(float min, float max)
		{
			return min + (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
		}
	}
}
