using UnityEngine;

public class LMC : MonoBehaviour {
	public static LevelData currentLevelData;
	public static int g_enemyUnitsRemaining;
	public static int totalEnemyUnitsInScene;
	public static bool gameplayOver;

	public LevelData[] levels;

	void Awake() {
		currentLevelData = levels[Constants.Selected_Level - 1];
		g_enemyUnitsRemaining = calculateKp(currentLevelData);
		totalEnemyUnitsInScene = 0;
		gameplayOver = false;
		Constants.Level_Message = currentLevelData.message;
		// The scripts only ever set these, so each level starts them afresh.
		Constants.BeginPressed = false;
		Constants.IsFirstBulletFired = false;
		Constants.IsLevelOver = false;
		HealthManager.HealthValue = HealthManager.FULL_HEALTH;
	}

	void OnEnable() {
		EnemyScript.OnEnemyKilled += OnEnemyKilled;
	}

	// The finished level is left: its mission's tutorial is recorded only now, so every check of the killing shot still reads it as not done.
	void OnDisable() {
		EnemyScript.OnEnemyKilled -= OnEnemyKilled;
		if (!Constants.IsLevelOver) {
			return;
		}
		// The level that was played; Selected_Level may already name the next one.
		int mission = System.Array.IndexOf(levels, currentLevelData);
		if (mission == 0) {
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		} else if (mission == 1) {
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
		} else if (mission == 2) {
			Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
		}
	}

	void OnEnemyKilled() {
		if (g_enemyUnitsRemaining > 0) {
			return;
		}
		Constants.IsLevelOver = true;
	}

	public static int calculateKp(LevelData level) {
		return Methods.calculateSum(level.enemyCount);
	}
}
