/*
 * Holds a reference to the explosion prefab that goes with a bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public Explosion explosionPrefab;
}
