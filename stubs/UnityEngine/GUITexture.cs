// Stand-in for Unity's GUITexture: a screen-space image; only its pixel rectangle is kept.
namespace UnityEngine
{
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
