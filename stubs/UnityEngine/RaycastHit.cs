// Stand-in for Unity's RaycastHit: what a ray struck.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		// The attached Rigidbody's transform if there is one, else the collider's.
		public Transform transform
		{
			get
			{
				if (collider is null) return null;
				Rigidbody r = collider.attachedRigidbody;
				return r is null ? collider.transform : r.transform;
			}
		}
	}
}
