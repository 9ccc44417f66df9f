/*
 * On Start, each listed soldier gets the shared enemyData, plus exitTransform on PointAtoB
 * missions, and is counted into LMC's scene total. This relies on LMC.Awake having set
 * currentLevelData first.
 */
using UnityEngine;

// Spawns the scene's soldiers by the level's mission type.
public class EnemySpawnManager : MonoBehaviour {
	public EnemySoldierScript[] soldiers;
	public EnemyDO enemyData = new EnemyDO();
	public Transform exitTransform;

	void Start() {
		foreach (EnemySoldierScript soldier in soldiers) {
			if (LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB) {
				soldier.onSoldierSpawnPAB(enemyData, exitTransform);
			} else {
				soldier.onSoldierSpawnSAD(enemyData);
			}
			LMC.totalEnemyUnitsInScene++;
		}
	}
}
