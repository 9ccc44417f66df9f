/// <summary>
/// Enemy tuning values, serializable so a holder such as EnemySpawnManager exposes them in the
/// Inspector.
/// </summary>
[System.Serializable]
public class EnemyDO {
	public float health = 100f;
	public float moveSpeed = 3.5f;
	public float stopDistance = 20f;
	public float recycleDelay = 3f;

	/// <summary>
	/// Overwrites all four fields with other's values; other must not be null.
	/// </summary>
	public void copyValues(EnemyDO other) {
		health = other.health;
		moveSpeed = other.moveSpeed;
		stopDistance = other.stopDistance;
		recycleDelay = other.recycleDelay;
	}
}
