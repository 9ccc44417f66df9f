/*
 * Once the gameplay tutorial flag is set, flips each listed object's active state at start, so
 * active objects hide and hidden ones show.
 */
using UnityEngine;

public class TutorialSetup : MonoBehaviour {
	void Start() {
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()){
			foreach (GameObject tutorialObject in TutorialObjects) {
				tutorialObject.SetActive(!tutorialObject.activeSelf);
			}
		}
	}

	void Update() {
	
	}

	public GameObject[] TutorialObjects;
	
}
