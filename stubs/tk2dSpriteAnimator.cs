// Stand-in for 2D Toolkit's tk2dSpriteAnimator: records that its animation was played.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour {
	public bool Playing;

	public void Play() { Playing = true; }
}
