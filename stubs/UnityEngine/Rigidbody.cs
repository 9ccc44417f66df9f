// Stand-in for Unity's Rigidbody: flags only (no simulation); raycast hits report its transform.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool freezeRotation;
	}
}
