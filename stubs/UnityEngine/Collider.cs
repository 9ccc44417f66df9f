// Stand-in for Unity's Collider: enabled, isTrigger; a point unless a subclass gives it a size.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The Rigidbody on this object or the nearest ancestor.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
				{
					Rigidbody r = t.go.GetComponent<Rigidbody>();
					if (!(r is null)) return r;
				}
				return null;
			}
		}

		// World axis-aligned box.
		internal virtual void GetBounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
	}
}
