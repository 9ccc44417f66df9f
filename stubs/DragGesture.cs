// Stand-in for FingerGestures' DragGesture: the finger's move since the last frame.
using UnityEngine;

public class DragGesture {
	public Vector2 DeltaMove;
}
