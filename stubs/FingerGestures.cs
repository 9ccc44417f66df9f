// Stand-in for FingerGestures' FingerGestures: holds the swipe direction type.
public static class FingerGestures {
	public enum SwipeDirection { Left, Right, Up, Down }
}
