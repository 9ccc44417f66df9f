using UnityEngine;

// Counts the level's playing time once started.
public class Timer : MonoBehaviour {
	public float levelTime;

	private bool counting;

	public void startTime() {
		counting = true;
	}

	void Update() {
		if (counting) {
			levelTime += Time.deltaTime;
		}
	}
}
