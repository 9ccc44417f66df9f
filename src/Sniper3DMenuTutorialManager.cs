/*
 * Drives the menu tutorial prompts. Start shows the play prompt unless the saved menu flag is set.
 * ForceLevelStart moves the pulse from the level button to the start button, and ForceWeaponSwipe
 * shows the swipe prompt after two scaled seconds.
 */
using UnityEngine;
using System.Collections;

public class Sniper3DMenuTutorialManager : MonoBehaviour {
	void Start () {
		if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial()) {
			ForcePlayButton();
		}
	}
	
	void Update () {
	
	}

	public Transform PlayButton;
	public Transform PlayHandAnim;
	public Transform LevelStart;

	public Transform GunShop;
	public Transform WeaponSwipe;
	public Transform WeaponBuy;
	public Transform WeaponSelect;

	public Transform LevelButton;
	public Transform StartButton;

	public void ForcePlayButton() {
		DisableAll();
		PlayButton.gameObject.SetActive(true);
		LeanTween.scale(LevelButton.gameObject, Vector2.one * 0.7f, 0.5f).setLoopPingPong();
		// Resets the shared tutorial event string; the gameplay tutorial later appends its step
		// markers to it.
		Constants.EventTutorialString = "Welcome";
		Constants.LogGAEvent(Constants.EventTutorialString);
	}

	public void ForceLevelStart() {
		DisableAll();
		LevelStart.gameObject.SetActive(true);
		LeanTween.cancel(LevelButton.gameObject);
		LevelButton.localScale = Vector3.one;
		LeanTween.scale(StartButton.gameObject, Vector2.one * 1.3f,0.5f).setLoopPingPong();
	}

	public void ForceWeaponSwipe() {
		StartCoroutine ("PlayDelayedAnimation");
	}

	IEnumerator PlayDelayedAnimation(){
		yield return new WaitForSeconds (2.0f);
		WeaponSwipe.gameObject.SetActive(true);
		// The store flag is saved at the moment the swipe prompt appears.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorial(true);
	}

	public void DisableAll() {
		PlayButton.gameObject.SetActive(false);
		LevelStart.gameObject.SetActive(false);
		
		GunShop.gameObject.SetActive(false);
		WeaponSwipe.gameObject.SetActive(false);
		WeaponBuy.gameObject.SetActive(false);
		WeaponSelect.gameObject.SetActive(false);
	}
}
