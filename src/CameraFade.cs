using System.Collections;
using UnityEngine;

// Fades the view in: alpha is the cover over the view, from 1 (black) to 0.
public class CameraFade : MonoBehaviour {
	public float fadeTime = 1f;
	public float alpha;

	public void Fade() {
		StartCoroutine(FadeIn());
	}

	IEnumerator FadeIn() {
		for (alpha = 1f; alpha > 0f; alpha -= Time.deltaTime / fadeTime) {
			yield return null;
		}
		alpha = 0f;
	}
}
