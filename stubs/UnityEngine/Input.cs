// Stand-in for Unity's Input: key presses set by the host, seen during the next Step only.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static void SetKeyDown(KeyCode key) { nextDown.Add(key); }
		public static void SetKeyUp(KeyCode key) { nextUp.Add(key); }

		internal static void BeginFrame()
		{
			down.UnionWith(nextDown); up.UnionWith(nextUp);
			nextDown.Clear(); nextUp.Clear();
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}
}
