/*
 * Holds a damage amount, 10 by default, returned by getDamage.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour {
	public float damage = 10f;

	public float getDamage() {
		return damage;
	}
}
