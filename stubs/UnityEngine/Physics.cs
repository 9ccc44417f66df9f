// Stand-in for Unity's Physics: ray and sphere queries against the active, enabled colliders' boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		// Nearest hit; colliders that contain the origin are not hit, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			// Every layer is tested, including Ignore Raycast, which Unity's default mask leaves
			// out.
			RaycastHit[] hits = RaycastAll(origin, direction);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		// Sorted by distance.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 d = direction.normalized;
			if (d.sqrMagnitude == 0f) return hits.ToArray();
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.GetBounds(out min, out max);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
					|| !Slab(origin.z, d.z, min.z, max.z, ref near, ref far) || near < 0f || far < near) continue;
				hits.Add(new RaycastHit { collider = c, distance = near, point = origin + d * near });
			}
			// Unity's RaycastAll returns its hits in no set order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (d == 0f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return true;
		}

		// layerMask -1 takes every layer; otherwise bit (1 << layer).
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders())
			{
				Vector3 min, max;
				c.GetBounds(out min, out max);
				Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if ((layerMask & 1 << c.go.layer) != 0 && (p - position).sqrMagnitude <= radius * radius) found.Add(c);
			}
			return found.ToArray();
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.GetBounds(out amin, out amax);
			b.GetBounds(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject g in Engine.Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is Collider && ((Collider)c).enabled) list.Add((Collider)c);
			return list;
		}
	}
}
