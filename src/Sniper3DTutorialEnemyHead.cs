/*
 * Holds one Transform reference, Head, set on the component.
 */
using UnityEngine;

public class Sniper3DTutorialEnemyHead : MonoBehaviour {
	public Transform Head;
}
