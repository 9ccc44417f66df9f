using UnityEngine;

// The gun's muzzle, where the kill-shot bullet starts.
public class Sniper3DCannonEmitPoint : MonoBehaviour {
	public void SetCannonEmitPoint() {
		Transform bullet = FindObjectOfType<MouseLook>().killShotBullet.transform;
		bullet.position = transform.position;
		bullet.rotation = transform.rotation;
	}
}
