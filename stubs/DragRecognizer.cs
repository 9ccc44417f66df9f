// Stand-in for FingerGestures' DragRecognizer: raises a drag gesture that the host feeds in.
using System;
using UnityEngine;

public class DragRecognizer : MonoBehaviour {
	public event Action<DragGesture> OnGesture;

	public void RaiseDrag(Vector2 delta) {
		if (OnGesture != null)
			OnGesture(new DragGesture { DeltaMove = delta });
	}
}
