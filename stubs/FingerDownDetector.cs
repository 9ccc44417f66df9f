// Stand-in for FingerGestures' FingerDownDetector: raises a finger-down event that the host feeds in.
using System;
using UnityEngine;

public class FingerDownDetector : MonoBehaviour {
	public event Action<FingerDownEvent> OnFingerDown;

	public void RaiseFingerDown() {
		if (OnFingerDown != null)
			OnFingerDown(new FingerDownEvent());
	}
}
