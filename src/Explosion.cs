using UnityEngine;

/// <summary>
/// No members; Bullet holds one as its explosion.
/// </summary>
public class Explosion : MonoBehaviour {
}
