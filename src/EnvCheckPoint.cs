using UnityEngine;

/// <summary>
/// No members beyond those of MonoBehaviour.
/// </summary>
public class EnvCheckPoint : MonoBehaviour {
}
