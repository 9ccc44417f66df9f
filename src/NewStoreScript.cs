/*
 * Store buttons that add 10 to the selected gun's saved damage or 1 to the saved shield level,
 * then notify any listeners through static events.
 */
using System;
using UnityEngine;

public class NewStoreScript : MonoBehaviour {
	private const int DAMAGE_STEP = 10;

	public static event Action OnGunUpgraded;
	public static event Action OnShieldUpgraded;

	public void OnUpgradeGunPressed() {
		// The selected gun is 1-based and the per-gun keys are 0-based, so gun 2 reads and writes
		// index 1.
		int gun = PreferenceManager.getSelectedGun() - 1;
		PreferenceManager.setAirGunDamage(gun, PreferenceManager.getAirGunDamage(gun) + DAMAGE_STEP);
		Debug.Log("Gun " + (gun + 1) + " damage " + PreferenceManager.getAirGunDamage(gun));
		if (OnGunUpgraded != null) {
			OnGunUpgraded();
		}
	}

	public void OnUpgradeShieldPressed() {
		PreferenceManager.setInvisiabilityLevel(PreferenceManager.getInvisiabilityLevel() + 1);
		Debug.Log("Shield level " + PreferenceManager.getInvisiabilityLevel());
		if (OnShieldUpgraded != null) {
			OnShieldUpgraded();
		}
	}
}
