// Stand-in for LeanTween's LeanTween: starts tweens on an object's Transform; its own updater object runs them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour {
	static List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween updater;

	public static LTDescr scale(GameObject go, Vector3 to, float time) {
		Transform t = go.transform; Vector3 from = t.localScale;
		return Add(go, time, e => t.localScale = Vector3.Lerp(from, to, e));
	}

	public static LTDescr move(GameObject go, Vector3 to, float time) {
		Transform t = go.transform; Vector3 from = t.position;
		return Add(go, time, e => t.position = Vector3.Lerp(from, to, e));
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) {
		Transform t = go.transform; Vector3 from = t.localPosition;
		return Add(go, time, e => t.localPosition = Vector3.Lerp(from, to, e));
	}

	// Follows the points in order, each leg taking an equal share of the time.
	public static LTDescr moveLocal(GameObject go, Vector3[] path, float time) {
		Transform t = go.transform;
		return Add(go, time, e => {
			// Real LeanTween reads this array as bezier curves in groups of four points (start,
			// two control points, end); this stub draws straight legs through every point instead.
			float f = e * (path.Length - 1);
			int i = Mathf.Clamp((int)f, 0, Math.Max(path.Length - 2, 0));
			t.localPosition = path.Length < 2 ? path[0] : Vector3.Lerp(path[i], path[i + 1], f - i);
		});
	}

	public static LTDescr moveX(GameObject go, float to, float time) {
		Transform t = go.transform; float from = t.position.x;
		return Add(go, time, e => { Vector3 p = t.position; p.x = Mathf.Lerp(from, to, e); t.position = p; });
	}

	public static LTDescr moveY(GameObject go, float to, float time) {
		Transform t = go.transform; float from = t.position.y;
		return Add(go, time, e => { Vector3 p = t.position; p.y = Mathf.Lerp(from, to, e); t.position = p; });
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time) {
		Transform t = go.transform; float from = t.localPosition.x;
		return Add(go, time, e => { Vector3 p = t.localPosition; p.x = Mathf.Lerp(from, to, e); t.localPosition = p; });
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time) {
		Transform t = go.transform; float from = t.localPosition.y;
		return Add(go, time, e => { Vector3 p = t.localPosition; p.y = Mathf.Lerp(from, to, e); t.localPosition = p; });
	}

	public static LTDescr rotate(GameObject go, Vector3 to, float time) {
		Transform t = go.transform; Quaternion from = t.rotation, q = Quaternion.Euler(to);
		return Add(go, time, e => t.rotation = Quaternion.Slerp(from, q, e));
	}

	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) {
		Transform t = go.transform; Quaternion from = t.localRotation, q = Quaternion.Euler(to);
		return Add(go, time, e => t.localRotation = Quaternion.Slerp(from, q, e));
	}

	public static void cancel(GameObject go) {
		tweens.RemoveAll(d => d.obj == go);
	}

	static LTDescr Add(GameObject go, float time, Action<float> set) {
		// Made again when a scene load destroyed it (Unity's == null on a destroyed object).
		if (updater == null)
			updater = new GameObject("LeanTween").AddComponent<LeanTween>();
		LTDescr d = new LTDescr(go, time, set);
		tweens.Add(d);
		return d;
	}

	void Update() {
		if (this != updater)
			return;
		// A copy: onComplete may start tweens, and cancel may run meanwhile.
		foreach (LTDescr d in tweens.ToArray()) {
			if (!tweens.Contains(d))
				continue;
			if (d.obj == null || d.Advance(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime)) {
				tweens.Remove(d);
				if (d.obj != null && d.onComplete != null)
					d.onComplete();
			}
		}
	}
}
