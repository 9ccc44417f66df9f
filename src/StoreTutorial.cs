/*
 * Runs a one-time guided store walkthrough. When enabled, it switches itself off if
 * PreferenceManager reports the tutorial as shown. Otherwise it disables every listed button's
 * collider, shows the backdrop and welcome dialog, and subscribes to NewStoreScript's upgrade
 * events. The steps go welcome, gun upgrade, gun upgrade event, shield upgrade, shield upgrade
 * event, then completion. Each step hides its dialog and unlocks only the button the next step
 * needs. The last step restores all colliders and records the tutorial as shown.
 */
using UnityEngine;
public class StoreTutorial : MonoBehaviour
{
	public GameObject bg;

	public GameObject welcomeDialog;
	public GameObject upgradeGunDialog;
	public GameObject upgradeGunDetailsDialog;
	public GameObject upgradeGunSuccessDialog;
	public GameObject upgradeShieldDetailDialog;
	public GameObject upgradeShieldSuccessDialog;
	public GameObject tutorialCompleteDialog;

	public tk2dUIItem btnBack;
	public tk2dUIItem btnGunLeft;
	public tk2dUIItem btnGunRight;
	public tk2dUIItem btnHealthUpgrade;
	public tk2dUIItem btnShieldUpgrade;
	public tk2dUIItem btnUpgradeGun;
	public tk2dUIItem btnBuyGun;
	public tk2dUIItem btnSelectGun;
	public tk2dUIItem btnPlay;
	public GameObject upgradeGunArrow;
	public GameObject upgradeShieldArrow;

	void Awake()
	{
	}

	void OnEnable()
	{
		// The object switches itself off once the store tutorial has been shown; OnDisable has
		// already run by then, so the handlers below are not attached on that pass.
		if (PreferenceManager.getStoreTutorialShown()) {
			gameObject.SetActive (false);
			return;
		} else {
			disableColliders();
			bg.SetActive(true);
			welcomeDialog.SetActive(true);
		}
		NewStoreScript.OnGunUpgraded += OnGunUpgraded;
		NewStoreScript.OnShieldUpgraded+= OnShieldUpgraded;
	}

	void OnDisable()
	{
		// Removing a handler that was never added does nothing in C#, so this is harmless on the
		// pass where OnEnable returned early.
		NewStoreScript.OnGunUpgraded -= OnGunUpgraded;
		NewStoreScript.OnShieldUpgraded-= OnShieldUpgraded;
	}

	void OnWelcomeContinuePressed()
	{
		welcomeDialog.SetActive(false);
		// Of the listed buttons, only the upgrade-gun button becomes touchable.
		enableCollider(btnUpgradeGun.gameObject, true);
		upgradeGunDialog.SetActive(true);
	}

	void OnUpgradeGunContinuePressed()
	{
		upgradeGunDialog.SetActive(false);
		bg.SetActive(false);
		upgradeGunDetailsDialog.SetActive(true);
		LeanTween.scale(btnUpgradeGun.gameObject,new Vector3(1.2f,1.2f,1.2f), 0.5f).setLoopPingPong();
		// Slides the arrow 30 world units left and back every half second.
		LeanTween.moveX(upgradeGunArrow, upgradeGunArrow.transform.position.x-30f, 0.5f).setLoopPingPong();
	}

	void OnGunUpgraded()
	{
		LeanTween.cancel(btnUpgradeGun.gameObject);
		btnUpgradeGun.transform.localScale = Vector3.one;
		upgradeGunDetailsDialog.SetActive(false);
		// Locks the button again, so a second upgrade cannot raise the event during the
		// walkthrough.
		enableCollider(btnUpgradeGun.gameObject, false);
		bg.SetActive(true);
		upgradeGunSuccessDialog.SetActive(true);	
	}

	void OnGunUpgradeSuccessContinue()
	{
		upgradeGunSuccessDialog.SetActive(false);
		bg.SetActive(true);
		enableCollider(btnShieldUpgrade.gameObject, true);
		upgradeShieldDetailDialog.SetActive(true);
	}

	void OnUpgradeShieldContinuePressed()
	{
		upgradeShieldDetailDialog.SetActive(false);
		bg.SetActive(false);
		LeanTween.scale(btnShieldUpgrade.gameObject,new Vector3(1.2f,1.2f,1.2f), 0.5f).setLoopPingPong();
		LeanTween.moveX(upgradeShieldArrow, upgradeShieldArrow.transform.position.x-30f, 0.5f).setLoopPingPong();
		upgradeShieldArrow.SetActive(true);
	}

	void OnShieldUpgraded()
	{
		LeanTween.cancel(btnShieldUpgrade.gameObject);
		btnShieldUpgrade.transform.localScale = Vector3.one;
		upgradeShieldDetailDialog.SetActive(false);
		enableCollider(btnShieldUpgrade.gameObject, false);
		upgradeShieldSuccessDialog.SetActive(true);
		bg.SetActive(true);
		upgradeShieldArrow.SetActive(false);
	}

	void OnShieldUpgradeSuccessContinue()
	{
		upgradeShieldSuccessDialog.SetActive(false);
		tutorialCompleteDialog.SetActive(true);
	}

	void OnCompleteTutorialContinue()
	{
		tutorialCompleteDialog.SetActive(false);
		bg.SetActive(false);
		enableColliders();
		// Recording the flag makes the next OnEnable switch this object off.
		PreferenceManager.setStoreTutorialShowin();
	}

	void disableColliders() {
		enableCollider(btnBack.gameObject,false);
		enableCollider(btnGunLeft.gameObject,false);
		enableCollider(btnGunRight.gameObject,false);
		enableCollider(btnHealthUpgrade.gameObject,false);
		enableCollider(btnShieldUpgrade.gameObject,false);
		enableCollider(btnUpgradeGun.gameObject, false);
		enableCollider(btnBuyGun.gameObject,false);
		enableCollider(btnSelectGun.gameObject,false);
		enableCollider(btnPlay.gameObject, false);
	}

	public void enableColliders() {
		enableCollider(btnBack.gameObject,true);
		enableCollider(btnGunLeft.gameObject,true);
		enableCollider(btnGunRight.gameObject,true);
		enableCollider(btnHealthUpgrade.gameObject,true);
		enableCollider(btnShieldUpgrade.gameObject,true);
		enableCollider(btnUpgradeGun.gameObject, true);
		enableCollider(btnBuyGun.gameObject,true);
		enableCollider(btnSelectGun.gameObject,true);
		enableCollider(btnPlay.gameObject, true);
	}

	void enableCollider(GameObject btn, bool flag) {
		// Each listed button needs a Collider; with it switched off, the tk2d button cannot be
		// touched.
		btn.GetComponent<Collider>().enabled = flag;
	}
}
