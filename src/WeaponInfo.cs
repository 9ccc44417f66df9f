/// <summary>
/// Holds one weapon identifier as an int.
/// </summary>
public class WeaponInfo {
	public int id;
}
