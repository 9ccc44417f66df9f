using UnityEngine;

// A train car or helicopter carrying enemies.
public class TrainSniperJeepMovement : MonoBehaviour {
	public bool IsCopter;
}
