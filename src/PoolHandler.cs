/*
 * Spawns effects as new copies of prefabs. Blood splats are created inactive and then played. Fire
 * effects and shells are shown for one second and then deactivated. Other scripts reach the
 * handler through the static Instance, which Awake sets.
 */
using System.Collections;
using UnityEngine;

public class PoolHandler : MonoBehaviour {
	private const float EFFECT_TIME = 1f;

	public static PoolHandler Instance;

	public BloodSplatScript splatPrefab;
	// One per gun kind (gun index % 4).
	public GameObject[] fireEffectPrefabs;
	public GameObject shellPrefab;

	void Awake() {
		Instance = this;
	}

	public BloodSplatScript CreateSplat(Vector3 pos) {
		GameObject splat = Instantiate(splatPrefab.gameObject, pos, Quaternion.identity) as GameObject;
		// The splat is returned inactive so the caller can set it up first; showSplat activates
		// and plays it.
		splat.SetActive(false);
		return splat.GetComponent<BloodSplatScript>();
	}

	public void showSplat(Vector3 pos) {
		BloodSplatScript splat = CreateSplat(pos);
		splat.gameObject.SetActive(true);
		splat.playSplat();
	}

	public void spawnFireEffect(Vector3 pos, Vector3 euler, int kind) {
		// kind must be a valid index into fireEffectPrefabs, or this throws.
		spawnEffect(fireEffectPrefabs[kind], pos, Quaternion.Euler(euler));
	}

	public void spawnShell(Vector3 pos) {
		spawnEffect(shellPrefab, pos, Quaternion.identity);
	}

	// Shows a copy of prefab for a moment.
	void spawnEffect(GameObject prefab, Vector3 pos, Quaternion rot) {
		if (prefab != null) {
			GameObject effect = Instantiate(prefab, pos, rot) as GameObject;
			effect.SetActive(true);
			StartCoroutine(hideEffect(effect));
		}
	}

	IEnumerator hideEffect(GameObject effect) {
		yield return new WaitForSeconds(EFFECT_TIME);
		effect.SetActive(false);
	}
}
