/*
 * Keeps the player's health in one static value, lowered but never below zero.
 */
using UnityEngine;

public class HealthManager {
	public const float FULL_HEALTH = 100f;

	public static float HealthValue = FULL_HEALTH;

	public static void DeductHealth(float value) {
		HealthValue = Mathf.Max(HealthValue - value, 0f);
	}
}
