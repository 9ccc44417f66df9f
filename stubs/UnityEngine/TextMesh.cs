// Stand-in for Unity's TextMesh: 3D text; only the text is kept.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
