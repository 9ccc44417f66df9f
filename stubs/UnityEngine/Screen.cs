// Stand-in for Unity's Screen: the size in pixels, set by the host.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}
}
