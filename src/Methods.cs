/*
 * Static helpers: sound play and stop that skip null sources, summing an int array, an int random
 * range, and a pause check based on time scale.
 */
using UnityEngine;

public class Methods {
	public static void playSound(AudioSource source) {
		if (source != null) {
			source.Play();
		}
	}

	public static void stopSound(AudioSource source) {
		if (source != null) {
			source.Stop();
		}
	}

	public static void playPoolSound(GameObject pooled) {
		if (pooled != null) {
			playSound(pooled.GetComponent<AudioSource>());
		}
	}

	// What a coroutine yields to wait one frame.
	public static object _sync(MonoBehaviour behaviour) {
		return null;
	}

	public static int calculateSum(int[] values) {
		int sum = 0;
		foreach (int v in values) {
			// An empty array gives 0.
			sum += v;
		}
		return sum;
	}

	public static int getRandomNumber(int min, int max) {
		// Unity's int Range excludes max, so getRandomNumber(1, 4) gives 1, 2 or 3.
		return Random.Range(min, max);
	}

	public static bool isPaused() {
		return Time.timeScale == 0f;
	}
}
