// Stand-in for Unity's Texture2D: a 2D image asset, only referenced.
namespace UnityEngine
{
	public class Texture2D : Texture { }
}
