// Stand-in for Unity's BoxCollider: a box kept axis-aligned in world space, scaled with its object.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void GetBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + transform.rotation * Vector3.Scale(s, center);
			Vector3 h = Vector3.Scale(size, s) * 0.5f;
			h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
			min = c - h;
			max = c + h;
		}
	}
}
