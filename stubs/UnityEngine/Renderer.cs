// Stand-in for Unity's Renderer: enabled switch and one Material instance per renderer.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
}
