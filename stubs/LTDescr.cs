// Stand-in for LeanTween's LTDescr: one running tween, with its loop, ease and completion settings.
using System;
using UnityEngine;

public class LTDescr {
	public bool useEstimatedTime;
	internal GameObject obj;
	internal Action onComplete;
	float time, passed;
	int loop; // 0 once, 1 clamp, 2 ping-pong
	LeanTweenType ease;
	Action<float> set;

	internal LTDescr(GameObject obj, float time, Action<float> set) {
		this.obj = obj; this.time = time; this.set = set;
	}

	public LTDescr setLoopPingPong() { loop = 2; return this; }
	public LTDescr setLoopClamp() { loop = 1; return this; }
	public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }

	// Moves the tween on by dt seconds; true when a one-shot tween has reached its end.
	internal bool Advance(float dt) {
		passed += dt;
		float p = time > 0 ? passed / time : 1;
		if (loop == 0 || time <= 0)
			p = Mathf.Min(p, 1);
		else if (loop == 1)
			p %= 1;
		else
			p = (p %= 2) > 1 ? 2 - p : p;
		set(Ease(p));
		return loop == 0 && p >= 1;
	}

	float Ease(float t) {
		float u = 2 - 2 * t;
		if (ease == LeanTweenType.easeInOutCubic)
			return t < 0.5f ? 4 * t * t * t : 1 - u * u * u / 2;
		if (ease == LeanTweenType.easeOutSine)
			return Mathf.Sin(t * Mathf.PI / 2);
		return t;
	}
}
