/*
 * Static getters and setters over PlayerPrefs, each reading one key and returning a fixed default
 * while nothing is saved. Per-gun keys append the gun index to a prefix, so gun 0's damage is
 * stored under the damage prefix followed by 0. NewStoreScript writes damage and shield level back
 * here. Tutorial flags are stored as ints, and any nonzero value reads as shown.
 */
using UnityEngine;

// Player data kept in PlayerPrefs; gun stats are per 0-based gun index.
public class PreferenceManager {
	private const string AIRGUN_CAPACITY = "AIRGUN_CAPACITY_";
	private const string AIRGUN_DAMAGE = "AIRGUN_DAMAGE_";
	private const string AIRGUN_STABILITY = "AIRGUN_STABILITY_";
	private const string AIRGUN_ZOOM = "AIRGUN_ZOOM_";
	private const string AIRGUN_RATE_OF_FIRE = "AIRGUN_RATE_OF_FIRE_";
	private const string AIRGUN_RATE = "AIRGUN_RATE_";
	private const string SELECTED_GUN = "SELECTED_GUN";
	private const string INVISIABILITY_LEVEL = "INVISIABILITY_LEVEL";
	private const string GAME_TUTORIAL_SHOWN = "GAME_TUTORIAL_SHOWN";
	private const string LEVEL3_TUTORIAL_SHOWN = "LEVEL3_TUTORIAL_SHOWN";
	private const string LEVEL5_TUTORIAL_SHOWN = "LEVEL5_TUTORIAL_SHOWN";
	private const string STORE_TUTORIAL_SHOWN = "STORE_TUTORIAL_SHOWN";

	public static int getAirGunCapacity(int gun) {
		return PlayerPrefs.GetInt(AIRGUN_CAPACITY + gun, 5);
	}

	public static int getAirGunDamage(int gun) {
		// Damage starts at 50, and each store upgrade adds 10, so two upgrades give 70.
		return PlayerPrefs.GetInt(AIRGUN_DAMAGE + gun, 50);
	}

	public static void setAirGunDamage(int gun, int damage) {
		PlayerPrefs.SetInt(AIRGUN_DAMAGE + gun, damage);
	}

	public static int getAirGunStability(int gun) {
		return PlayerPrefs.GetInt(AIRGUN_STABILITY + gun, 50);
	}

	public static int getAirGunZoom(int gun) {
		return PlayerPrefs.GetInt(AIRGUN_ZOOM + gun, 4);
	}

	// Seconds between shots.
	public static int getAirGunRateOfFire(int gun) {
		return PlayerPrefs.GetInt(AIRGUN_RATE_OF_FIRE + gun, 1);
	}

	public static int getAirGunRate1() {
		// These four read fixed keys, the rate prefix followed by 1 to 4, instead of taking a gun
		// index like the other per-gun getters.
		return PlayerPrefs.GetInt(AIRGUN_RATE + 1, 50);
	}

	public static int getAirGunRate2() {
		return PlayerPrefs.GetInt(AIRGUN_RATE + 2, 50);
	}

	public static int getAirGunRate3() {
		return PlayerPrefs.GetInt(AIRGUN_RATE + 3, 50);
	}

	public static int getAirGunRate4() {
		return PlayerPrefs.GetInt(AIRGUN_RATE + 4, 50);
	}

	// 1-based.
	public static int getSelectedGun() {
		// Defaults to gun 1 when nothing is saved; NewStoreScript subtracts 1 to reach the per-gun
		// keys.
		return PlayerPrefs.GetInt(SELECTED_GUN, 1);
	}

	public static int getInvisiabilityLevel() {
		// Shield level starts at 0, and each store upgrade raises it by 1.
		return PlayerPrefs.GetInt(INVISIABILITY_LEVEL, 0);
	}

	public static void setInvisiabilityLevel(int level) {
		PlayerPrefs.SetInt(INVISIABILITY_LEVEL, level);
	}

	public static bool getGameTutorialShowin() {
		// The default of 0 reads as not shown; only a stored nonzero value reads as shown.
		return PlayerPrefs.GetInt(GAME_TUTORIAL_SHOWN, 0) != 0;
	}

	public static bool getLevel3TutorialShowin() {
		return PlayerPrefs.GetInt(LEVEL3_TUTORIAL_SHOWN, 0) != 0;
	}

	public static bool getLevel5TutorialShowin() {
		return PlayerPrefs.GetInt(LEVEL5_TUTORIAL_SHOWN, 0) != 0;
	}

	public static bool getStoreTutorialShown() {
		return PlayerPrefs.GetInt(STORE_TUTORIAL_SHOWN, 0) != 0;
	}

	public static void setStoreTutorialShowin() {
		// Stores 1, which the matching getter reads as shown.
		PlayerPrefs.SetInt(STORE_TUTORIAL_SHOWN, 1);
	}
}
