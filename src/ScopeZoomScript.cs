using UnityEngine;

// The scope dial: its z rotation between lowZRot and topZRot sets the zoom level.
public class ScopeZoomScript : MonoBehaviour {
	public float rotTol = 10f;
	public float lowZRot = 0f;
	public float topZRot = 90f;

	public void UpdateZoomLevel() {
		float level = (transform.localEulerAngles.z - lowZRot) / (topZRot - lowZRot);
		FindObjectOfType<MouseLook>().zoomLevel = Mathf.Clamp(level, 0f, 1f);
	}
}
