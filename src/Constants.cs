/*
 * Static state shared by the game's scripts: tag names, the selected level, flags, counters and
 * event strings, plus helpers for logging, text wrapping, angle clamping, gun unlocks and
 * container sounds. Nothing in this class resets these values, so they carry over between scene
 * loads in the same process.
 */
using UnityEngine;

public class Constants {
	// Tag names.
	public const string FirstEnemy = "FirstEnemy";
	public const string Hostage = "Hostage";
	public const string RunDestination = "RunDestination";
	private const string GUN_UNLOCKED = "GUN_UNLOCKED_";

	public static int Selected_Level = 1;
	public static string Level_Message = "";
	public static string EventTutorialString = "";
	public static string EventFlowString2 = "";
	public static bool BeginPressed;
	public static bool IsFirstBulletFired;
	public static bool IsLevelOver;
	public static bool IsKilledByPlayer;
	public static bool CivillianWasCop;
	public static bool SNIPER_3D_GAMEPLAY_TUTORIAL;
	public static bool WaitForAnimation;
	public static bool ZoomPressed;
	public static bool KillShotActive;
	public static bool DontPause;
	public static bool DoubleFoldBegin;
	public static bool isGotHit;
	public static bool shouldShowPromoWeapon;
	public static bool hasPlayedWithPromo;
	public static int Bullet_Fired;
	public static int HeadShots;
	public static int BonusCount;
	public static int killBonus;
	public static int kill_count_soldier;
	public static int totalSpawn;
	public static WeaponInfo discountedWeaponInfo;

	public static void LogGAEvent(string e) {
		SingeltonBase<GAManager>.Instance.LogDesignEvent(e);
	}

	/// <summary>
	/// Logs the whole accumulated string each time, not just the added part.
	/// </summary>
	public static void AppendAndLog(ref string s, string add) {
		s += add;
		LogGAEvent(s);
	}

	public static void AppendIfContainsAndLog(ref string s, string add, string mark) {
		if (s.Contains(mark)) {
			AppendAndLog(ref s, add);
		}
	}

	// Word-wraps text so no line is longer than perLine, unless a single word is.
	public static string ResolveTextSize(string text, int perLine) {
		// With perLine 16, 'Drag to aim, zoom in and fire.' wraps to 'Drag to aim,' / 'zoom in
		// and' / 'fire.', because adding 'zoom' would make 17.
		string result = "";
		string line = "";
		foreach (string word in text.Split(' ')) {
			if (line.Length > 0 && line.Length + 1 + word.Length > perLine) {
				result += line + "\n";
				line = word;
			} else {
				line = line.Length > 0 ? line + " " + word : word;
			}
		}
		return result + line;
	}

	public static float ClampAngle(float angle, float min, float max) {
		// Brings the angle into -360..360 first, so ClampAngle(730, -60, 60) becomes 10 and then
		// stays 10.
		while (angle < -360f) {
			angle += 360f;
		}
		while (angle > 360f) {
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public static bool getIsGunUnLocked(int id) {
		// The key is the prefix plus the id, such as GUN_UNLOCKED_3; a missing key reads as 0,
		// meaning locked, and any non-zero value means unlocked.
		return PlayerPrefs.GetInt(GUN_UNLOCKED + id, 0) != 0;
	}

	public static AudioSource getAudioFromContainer(string name) {
		// Returns null when no tagged container exists or it has no child of that name;
		// GameplayScene creates the container.
		GameObject container = GameObject.FindGameObjectWithTag("AudioContainer");
		if (container == null) {
			return null;
		}
		Transform child = container.transform.FindChild(name);
		return child != null ? child.GetComponent<AudioSource>() : null;
	}
}
