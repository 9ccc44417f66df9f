/*
 * Plays the Animator state named after a GunState, finding the Animator on each call.
 */
using UnityEngine;

public class SpecialGunAnimScript : MonoBehaviour {
	public enum GunState {
		Fire,
		Stop,
		Reload
	}

	public void playAnim(GunState state) {
		GetComponentInChildren<Animator>().Play(state.ToString());
	}
}
