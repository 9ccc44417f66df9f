// Stand-in for Unity's Time: clocks advanced by Engine.Step.
namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
	}
}
