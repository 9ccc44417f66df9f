/// <summary>
/// Per-level settings read by LMC: mission type, enemy counts and message.
/// </summary>
[System.Serializable]
public class LevelData {
	public enum MissionType { StandAndDeliver, PointAtoB }

	public MissionType missionType;
	public int[] enemyCount = new int[0];
	public string message = "";
}
