// Stand-in for Unity's Transform: local position/rotation/scale in a parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform value, bool worldPositionStays = true)
		{
			if (ReferenceEquals(value, parentTransform)) return;
			bool was = go.activeInHierarchy;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			if (!(parentTransform is null)) parentTransform.children.Remove(this);
			parentTransform = value;
			if (!(value is null)) value.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
				localScale = value is null ? s : Divide(s, value.lossyScale);
			}
			Engine.HierarchyChanged(go, was);
		}

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			p = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentTransform is null ? p : parentTransform.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentTransform is null)) p = parentTransform.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		// Direct child by name.
		public Transform FindChild(string name)
		{
			// Only the direct children are searched, and each name is compared whole. A
			// slash-separated path such as "a/b" therefore finds nothing in this stub, unlike
			// Unity's Find, which follows such a path down the hierarchy.
			foreach (Transform t in children) if (t.name == name) return t;
			return null;
		}

	}
}
