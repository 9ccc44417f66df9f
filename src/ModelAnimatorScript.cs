/*
 * Plays Infantry states by name on the Animator found on this object or a child, looked up on
 * first use and cached, and remembers the last state played.
 */
using UnityEngine;

public class ModelAnimatorScript : MonoBehaviour {
	public ANIMSTATES.Infantry lastAnim;

	private Animator animator;

	public Animator getAnimator {
		get {
			if (animator == null) {
				animator = GetComponentInChildren<Animator>();
			}
			return animator;
		}
	}

	public void playAnim(ANIMSTATES.Infantry state) {
		getAnimator.Play(state.ToString());
		lastAnim = state;
	}
}
