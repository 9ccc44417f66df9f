// Stand-in for Unity's Texture: an image asset, only referenced.
namespace UnityEngine
{
	public class Texture : Object { }
}
