/*
 * Tests a barrel shot on level 5 by running Play command scripts. A blackened material is taken as
 * the sign that an object exploded. The first test follows the blast through nearby enemies, the
 * train gun and a second barrel, then checks when its particle emitter stops. The second moves a
 * civilian next to the barrel and expects it to die.
 */
using UnityEngine;
using Xunit;

public class BarrelTests {
	static bool Black(string name) {
		return Play.Get<Renderer>(name).material.color.Equals(Color.black);
	}

	/// <summary>
	/// Begins level 5, waits 4 seconds and runs any extra commands (such as a move). It then
	/// presses and releases space, and returns only the log of that shot.
	/// </summary>
	static string Shoot(params string[] before) {
		Play.Run("level 5", "load gameplay", "tap BtnBegin", "wait 4");
		Play.Run(before);
		return Play.Run("key space down", "key space up");
	}

	[Fact]
	public void ShotBarrelExplodesDamagesAroundAndChains() {
		Play.Returning();
		Shoot();
		Assert.True(Black("barrel"));
		Assert.Equal(new Vector3(0, -1, 80), Play.Get<Transform>("barrelExplosion(Clone)").position);
		Assert.False(Play.Get<EnemyScript>("BonusSoldier").IsAlive);
		Assert.True(Play.Get<EnemyScript>("SoldierA").IsAlive);
		// The waits add up after the shot. TrainGun must blacken between 0.15 and 0.25 s, Barrel2
		// between 0.25 and 0.75 s, and the barrel blast's emitter must stop between 6.85 and 7.15
		// s.
		Play.Run("wait 0.15");
		Assert.False(Black("TrainGun") || Black("TrainGunBarrel"));
		Play.Run("wait 0.1");
		Assert.True(Black("TrainGun") && Black("TrainGunBarrel"));
		Assert.False(Black("Barrel2"));
		Play.Run("wait 0.5");
		Assert.True(Black("Barrel2"));
		Assert.Equal(new Vector3(8, -1, 80), Play.Get<Transform>("Barrel2ExplosionCos(Clone)").position);
		Play.Run("wait 6.1");
		Assert.True(Play.Get<ParticleEmitter>("barrelExplosion(Clone)").emit);
		Play.Run("wait 0.3");
		Assert.False(Play.Get<ParticleEmitter>("barrelExplosion(Clone)").emit);
	}

	[Fact]
	public void BarrelKillsACivilianWithinRange() {
		Play.Returning();
		int civilians = 0;
		EnemyScript.OnCivilianKilled += () => civilians++;
		Shoot("move Civilian 3 0 80");
		Assert.False(Play.Get<EnemyScript>("Civilian").IsAlive);
		Assert.Equal(1, civilians);
		Assert.True(Black("barrel"));
	}
}
