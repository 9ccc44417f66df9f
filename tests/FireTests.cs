/*
 * Tests firing on level 5, each test starting after the same begin script. The tests check the
 * magazine count, effects, health bars and reload. They also check head shots, kill accounting and
 * the final bullet-cam slow motion. Enemies are moved in front of the camera before a tap on
 * BtnFire, so the shot hits where the test intends.
 */
using System;
using UnityEngine;
using Xunit;

public class FireTests {
	static readonly string[] BEGIN = { "level 5", "load gameplay", "tap BtnBegin", "wait 4" };

	static float HealthBar(string enemy) {
		// FindChild searches only direct children, so the bar is reached in two steps through
		// healthBarRoot.
		return Host.Named(enemy).transform.FindChild("healthBarRoot").FindChild("healthBar").localScale.x;
	}

	[Fact]
	public void BodyShotCountsDownDamagesAndSplatsThenAnEmptyMagazineReloads() {
		Play.Returning();
		Play.Run(BEGIN);
		// SoldierA at height 0 and depth 25 takes a body shot. That costs half its health, and the
		// magazine text drops from 5 to 4.
		string log = Play.Run("move SoldierA 0 0 25", "tap BtnFire");
		Assert.Equal("4", Play.Get<TextMesh>("gunBullets").text);
		Assert.Contains("[sound] Gun1(Clone)", log);
		Assert.True(Host.Named("MuzzleFlash1").activeSelf);
		Assert.NotNull(Engine.Find("ShellPrefab(Clone)"));
		Assert.Equal(0.5f, HealthBar("SoldierA"));
		Assert.NotNull(Engine.Find("BloodSplatPrefab(Clone)"));
		Play.Run("key space down", "wait 2.2", "key space up");
		// Holding space for 2.2 s fires twice more, 3 shots in all, and the second body shot
		// empties SoldierA's bar.
		Assert.Equal(3, Constants.Bullet_Fired);
		Assert.Equal(0f, HealthBar("SoldierA"));
		Play.Run("tap BtnZoom", "wait 1", "tap BtnFire", "wait 1", "tap BtnFire", "wait 1");
		Assert.Equal("0", Play.Get<TextMesh>("gunBullets").text);
		// Tapping fire on an empty magazine plays the shell sound and drops the zoom. Over the
		// next 0.8 s, reloadText must show in 2 to 6 of the 8 samples.
		log = Play.Run("tap BtnFire", "wait 0.3");
		Assert.Contains("[sound] shellSound", log);
		Assert.False(Play.Get<MouseLook>("MainCamera").isZoomed);
		int shown = 0;
		for (int i = 0; i < 8; i++) {
			Play.Run("wait 0.1");
			shown += Host.Named("reloadText").activeSelf ? 1 : 0;
		}
		Assert.InRange(shown, 2, 6);
		Play.Run("wait 1.5");
		Assert.Equal("5", Play.Get<TextMesh>("gunBullets").text);
		Assert.False(Host.Named("reloadText").activeSelf);
		Assert.True(Play.Get<MouseLook>("MainCamera").isZoomed);
	}

	[Fact]
	public void HeadShotDealsDoubleAndCountsButACivilianShotIsThePlayers() {
		Play.Returning();
		Play.Run(BEGIN);
		// Moving the head to the aim line (y -0.75) kills in one shot, where a body shot left half
		// health. It also counts one head shot.
		Play.Run("move SoldierA 0 -0.75 25", "tap BtnFire");
		Assert.False(Play.Get<EnemyScript>("SoldierA").IsAlive);
		Assert.Equal(1, Constants.HeadShots);
		Assert.True(Host.Named("headShotText").activeSelf);
		Assert.False(Constants.IsKilledByPlayer);
		Play.Run("wait 1", "move Civilian 0 0 40", "tap BtnFire");
		Assert.True(Constants.IsKilledByPlayer);
		Assert.Equal(0.5f, HealthBar("Civilian"));
	}

	[Fact]
	public void KillingCountsAndLogsAndBonusAndFarCivilianKillsHaveTheirOwn() {
		Play.Returning();
		int killed = 0, civilians = 0;
		EnemyScript.OnEnemyKilled += () => killed++;
		EnemyScript.OnCivilianKilled += () => civilians++;
		Play.Run(BEGIN);
		string log = Play.Run("move SoldierA 0 0 25", "tap BtnFire", "wait 1", "tap BtnFire");
		Assert.False(Host.Named("SoldierA").GetComponent<Collider>().enabled);
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
		Assert.Equal(1, killed);
		// Mission numbers count from zero, so level 5 logs Mission4, just as level 1 logs Mission0
		// elsewhere.
		Assert.Contains("GA Mission4:EnemyKilled1", log);
		Assert.InRange(Constants.killBonus, 5, 6);
		// Assert.Contains(substring, text) passes when the last animation's name is one of the
		// words in this list.
		Assert.Contains(Play.Get<ModelAnimatorScript>("SoldierA").lastAnim.ToString(), "STANDING_DEATH DEATH_LEFT DEATH_RIGHT DEATH_BACK DEATH_FRONT");
		Play.Run("wait 1.5");
		Assert.True(Play.Get<EnemyScript>("SoldierA").IsDead);
		Play.Run("send BonusSoldier DieAfter 0", "wait 0.1");
		Assert.Equal(1, Constants.BonusCount);
		// A bonus soldier's death counts a bonus but does not lower the remaining-enemy count.
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
		Play.Run("move Civilian 0 0 40", "wait 1", "tap BtnFire", "wait 1", "tap BtnFire");
		Assert.Equal(1, civilians);
		Assert.True(Constants.CivillianWasCop);
		Assert.True(Host.Named("distanceShotText").activeSelf);
		Assert.Equal(2, killed);
		Play.Run("send Civilian DieAfter 0", "wait 0.1");
		// A second death order for a dead civilian must not count it again.
		Assert.Equal(1, civilians);
	}

	[Fact]
	public void LastSoldierPlaysTheBulletCam() {
		Play.Returning();
		Play.Run(BEGIN);
		// Removing SoldierB first makes SoldierA the last soldier, so its head shot starts the
		// bullet cam.
		Play.Run("send SoldierB DieAfter 0", "send BGMusicManager Play BG_MUSIC2", "wait 0.1", "move SoldierA 0 -0.75 25");
		string log = Play.Run("tap BtnFire", "wait 0.5");
		Assert.InRange(Time.timeScale, 0.001f, 0.1f);
		Assert.True(Host.Named("killShotBullet").activeSelf);
		log += Play.Run("wait 10");
		Assert.Contains("[sound] BulletHitSound", log);
		Assert.Contains("[sound] Complete", log);
		Assert.False(Play.Get<BGMusicManager>("BGMusicManager").BGMusic2.isPlaying);
		Assert.InRange(Host.Named("killShotBullet").transform.position.z, 23f, 25f);
		// The bullet cam ends with the bullet near SoldierA's depth of 25, music 2 stopped and
		// normal time restored.
		Assert.Equal(1f, Time.timeScale);
	}
}
