// Stand-in for Unity's LayerMask: "Default" is layer 0, and the project's own layers follow from 8.
namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] USER_LAYERS = { "enemy", "TrainGuns" };

		public static int NameToLayer(string layerName)
		{
			int i = System.Array.IndexOf(USER_LAYERS, layerName);
			return layerName == "Default" ? 0 : i < 0 ? -1 : 8 + i;
		}
	}
}
