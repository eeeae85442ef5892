// Stand-in for UnityEngine.Time: every frame lasts a fixed 1/30 s.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime
		{
			get { return 1f / 30f; }
		}

		public static float time { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
		}
	}
}
