/*
 * Drives the in-game HUD. It scales the health bar from HealthManager, shows LMC's remaining enemy
 * count and switches message objects on and off. Head-shot and distance-shot texts hide themselves
 * after 1.5 seconds. The slow-motion button starts slow motion through the scene's MouseLook once
 * per press, and AllowSloMo re-arms it.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
	private const float SHOT_TEXT_TIME = 1.5f;

	public static bool letMeScope;

	public GameObject aim;
	public GameObject zoomScope;
	public GameObject hudItems;
	public GameObject gameItems;
	public GameObject TutorialPanel;
	public Transform BreatherBar;
	public Transform healthBar;
	public TextMesh enemiesLeftText;
	public GameObject headShotText;
	public GameObject distanceShotText;
	public GameObject civilianWarning;
	public GameObject hittingEnemy;
	public GameObject missionDetailDialog;
	public Camera hudCamera;

	private bool sloMoAllowed = true;

	public void updateHealthBar() {
		Vector3 scale = healthBar.localScale;
		// The x scale is the health fraction, so 40 of 100 gives 0.4; y and z keep their current
		// values.
		healthBar.localScale = new Vector3(HealthManager.HealthValue / HealthManager.FULL_HEALTH, scale.y, scale.z);
	}

	public void updateHUD() {
		updateHealthBar();
		enemiesLeftText.text = LMC.g_enemyUnitsRemaining.ToString();
	}

	public void ShowHeadShot() {
		headShotText.SetActive(true);
		// Invoke finds HideHeadShot by name, so renaming that method would leave the text showing;
		// each show schedules its own hide.
		Invoke("HideHeadShot", SHOT_TEXT_TIME);
	}

	void HideHeadShot() {
		headShotText.SetActive(false);
	}

	public void ShowDistanceShot() {
		distanceShotText.SetActive(true);
		Invoke("HideDistanceShot", SHOT_TEXT_TIME);
	}

	void HideDistanceShot() {
		distanceShotText.SetActive(false);
	}

	public void ShowCivilianWarning(bool show) {
		civilianWarning.SetActive(show);
	}

	public void HittingEnemy(bool hitting) {
		hittingEnemy.SetActive(hitting);
	}

	public void ShowMissionDetailDialog(bool show) {
		missionDetailDialog.SetActive(show);
	}

	public void disableEnableHudCamera() {
		hudCamera.enabled = true;
	}

	// Slow-motion button; refused until AllowSloMo once pressed.
	public void OnSloMoPressed() {
		if (!sloMoAllowed) {
			return;
		}
		sloMoAllowed = false;
		// A tutorial manager is optional; without one in the scene, only slow motion starts.
		Sniper3DGameplayTutorialManager tutorial = FindObjectOfType<Sniper3DGameplayTutorialManager>();
		if (tutorial != null) {
			tutorial.TutorialIsSlowMoPressed = true;
		}
		// The scene must contain a MouseLook, or this call throws a NullReferenceException.
		FindObjectOfType<MouseLook>().StartSloMo();
	}

	public void AllowSloMo() {
		sloMoAllowed = true;
	}
}
