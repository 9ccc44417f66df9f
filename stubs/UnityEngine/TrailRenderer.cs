// Stand-in for Unity's TrailRenderer: a Renderer that draws a trail.
namespace UnityEngine
{
	public class TrailRenderer : Renderer { }
}
