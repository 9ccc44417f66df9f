/*
 * Plays the splat animation if one is present, then hides the object half a second later.
 */
using UnityEngine;

public class BloodSplatScript : MonoBehaviour {
	private const float SPLAT_TIME = 0.5f;

	public void playSplat() {
		tk2dSpriteAnimator animator = GetComponent<tk2dSpriteAnimator>();
		if (animator != null) {
			animator.Play();
		}
		Invoke("onSplatComplete", SPLAT_TIME);
	}

	void onSplatComplete() {
		gameObject.SetActive(false);
	}
}
