// Stand-in for Unity's Camera: field of view, clip planes and a perspective WorldToScreenPoint.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		// Pixels from the bottom-left of the screen; z = distance along the camera's forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = 1f / (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			float x = v.x * f / aspect / v.z, y = v.y * f / v.z;
			return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, v.z);
		}
	}
}
