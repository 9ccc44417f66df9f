// Stand-in for Unity's LayerMask: only "Default" (layer 0) exists in this project.
namespace UnityEngine
{
	public struct LayerMask
	{
		public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : -1; }
	}
}
