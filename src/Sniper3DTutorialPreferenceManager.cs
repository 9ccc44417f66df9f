/*
 * Static helpers that store each tutorial's completed flag as a PlayerPrefs integer, with one key
 * per flag: three gameplay keys, the menu, the store and the store gun purchase. Each getter reads
 * its key with a default of 0 and treats any non-zero value as done. Each setter writes 1 or 0.
 * Nothing here calls PlayerPrefs.Save, so writing to disk follows PlayerPrefs' own timing.
 */
using UnityEngine;

public class Sniper3DTutorialPreferenceManager {
	private const string SNIPER3D_GAMEPLAY_TUTORIAL = "SNIPER3D_GAMEPLAY_TUTORIAL";
	private const string SNIPER3D_GAMEPLAY_TUTORIAL2 = "SNIPER3D_GAMEPLAY_TUTORIAL2";
	private const string SNIPER3D_GAMEPLAY_TUTORIAL3 = "SNIPER3D_GAMEPLAY_TUTORIAL3";

	private const string SNIPER3D_MENU_TUTORIAL = "SNIPER3D_MENU_TUTORIAL";
	private const string SNIPER3D_STORE_TUTORIAL = "SNIPER3D_STORE_TUTORIAL";
	private const string SNIPER3D_STORE_TUTORIAL_BUY_GUN = "SNIPER3D_STORE_TUTORIAL_BUY_GUN";

	public static bool GetHasBeenThroughGamePlayTutorial() {
		// A missing key reads as 0, so a fresh install reports false; a stored 5 would read as
		// true.
		return PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_TUTORIAL,0) != 0;
	}

	public static void SetHasBeenThroughGamePlayTutorial(bool flag) {
		// Writes only 1 or 0, so every value written here round-trips through the matching getter.
		if(flag) {
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL,1);
		}else{
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL,0);
		}
	}

	public static bool GetHasBeenThroughGamePlayTutorial2() {
		return PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_TUTORIAL2,0) != 0;
	}
	
	public static void SetHasBeenThroughGamePlayTutorial2(bool flag) {
		if(flag) {
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL2,1);
		}else{
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL2,0);
		}
	}

	public static bool GetHasBeenThroughGamePlayTutorial3() {
		return PlayerPrefs.GetInt(SNIPER3D_GAMEPLAY_TUTORIAL3,0) != 0;
	}
	
	public static void SetHasBeenThroughGamePlayTutorial3(bool flag) {
		if(flag) {
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL3,1);
		}else{
			PlayerPrefs.SetInt(SNIPER3D_GAMEPLAY_TUTORIAL3,0);
		}
	}

	public static bool GetHasBeenThroughMenuTutorial() {
		return PlayerPrefs.GetInt(SNIPER3D_MENU_TUTORIAL,0) != 0;
	}
	
	public static void SetHasBeenThroughMenuTutorial(bool flag) {
		if(flag) {
			PlayerPrefs.SetInt(SNIPER3D_MENU_TUTORIAL,1);
		}else{
			PlayerPrefs.SetInt(SNIPER3D_MENU_TUTORIAL,0);
		}
	}

	public static bool GetHasBeenThroughStoreTutorial() {
		return PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL,0) != 0;
	}
	
	public static void SetHasBeenThroughStoreTutorial(bool flag) {
		if (flag) {
			PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL,1);
		} else {
			PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL,0);
		}
	}

	public static bool GetHasBeenThroughStoreTutorialBuyGun() {
		return PlayerPrefs.GetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN,0) != 0;
	}

	public static void SetHasBeenThroughStoreTutorialBuyGun(bool flag) {
		if(flag) {
			PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN,1);
		}else{
			PlayerPrefs.SetInt(SNIPER3D_STORE_TUTORIAL_BUY_GUN,0);
		}
	}
}
