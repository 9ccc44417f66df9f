/*
 * Tests the player's damage, death, immortality, shield, rocket and gun-visibility behaviour on
 * level 4 of the gameplay scene. Most checks send setDamage, then read HealthManager.HealthValue,
 * the health bar scale, the PlayerHit sound lines and which objects are active. Tests start from
 * Play.Returning so every tutorial is marked done, and Load optionally taps BtnBegin before a
 * four-second wait and returns the Player component.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayerTests {
	static PlayerScript Load(bool begin = false) {
		// When begin is false an empty line takes the tap's place, so the same four commands run
		// either way.
		Play.Run("level 4", "load gameplay", begin ? "tap BtnBegin" : "", "wait 4");
		return Play.Get<PlayerScript>("Player");
	}

	static int Hits(string output) {
		return Regex.Matches(output, @"\[sound\] PlayerHit").Count;
	}

	[Fact]
	public void SetDamageLowersHealthFlashesAndEndsTheGame() {
		Play.Returning();
		int over = 0;
		PlayerScript.OnGameOver += () => over++;
		PlayerScript p = Load();
		Assert.Equal(1, Hits(Play.Run("send Player setDamage 30")));
		// 30 damage from 100 leaves 70, so the bar below scales to 70 / 100 = 0.7.
		Assert.Equal(70f, HealthManager.HealthValue);
		Assert.Equal(0.7f, Play.Get<Transform>("healthBar").localScale.x, 3);
		Assert.True(Engine.Find("hitSprite").activeSelf);
		// The one-second wait lets the flash end; 80 more damage exceeds the remaining 70, yet
		// health reads 0, not -10.
		Play.Run("wait 1", "send Player setDamage 80");
		Assert.Equal(0f, HealthManager.HealthValue);
		Assert.True(p.isPlayerDead() && LMC.gameplayOver && over == 1);
		Assert.False(Engine.Find("Guns").activeSelf);
	}

	[Fact]
	public void HitDuringARunningFlashPlaysNoSecondHitSound() {
		Play.Returning();
		Load();
		// The second hit lands 0.1 s into the first flash: health still drops twice, 100 to 80,
		// but only one PlayerHit sound prints.
		Assert.Equal(1, Hits(Play.Run("send Player setDamage 10", "wait 0.1", "send Player setDamage 10")));
		Assert.Equal(80f, HealthManager.HealthValue);
		Assert.Equal(1, Hits(Play.Run("wait 1", "send Player setDamage 10")));
	}

	[Fact]
	public void ImmortalPlayerNeverReachesGameOver() {
		Play.Returning();
		int over = 0;
		PlayerScript.OnGameOver += () => over++;
		PlayerScript p = Load();
		p.immortal = true;
		// 150 damage empties health, yet with immortal set the death path, OnGameOver and hiding
		// Guns, is never reached.
		Play.Run("send Player setDamage 150", "wait 1", "send Player setDamage 10");
		Assert.Equal(0f, HealthManager.HealthValue);
		Assert.True(!p.isPlayerDead() && !LMC.gameplayOver && over == 0);
		Assert.True(Engine.Find("Guns").activeSelf);
	}

	[Fact]
	public void ShieldBlocksDamageForFiveSecondsWhileItSpins() {
		Play.Returning();
		int off = 0;
		PlayerScript.OnShieldDisaled += () => off++;
		Load(true);
		// Both the direct hit and the rocket moved onto the player come 4.8 s after the shield
		// starts, inside its five seconds.
		Play.Run("tap BtnShield", "wait 4.8", "send Player setDamage 30", "move Rocket 0 0.5 0", "wait 0.1");
		Assert.Equal(100f, HealthManager.HealthValue);
		Assert.False(Engine.Find("Rocket").activeSelf);
		Assert.NotEqual(0f, Play.Get<Transform>("shield").eulerAngles.y);
		Assert.Equal(0, off);
		// Another 0.2 s puts the total at 5.1 s, past the shield, so 30 damage now lowers health
		// to 70 and the disable event fires once.
		Play.Run("wait 0.2", "send Player setDamage 30");
		Assert.Equal(70f, HealthManager.HealthValue);
		Assert.Equal(1, off);
	}

	[Fact]
	public void RocketTriggerDamagesThePlayerAndIsRecycled() {
		Play.Returning();
		Load();
		Play.Run("move Rocket 0 0.5 0", "wait 0.1");
		// One rocket contact costs 10 health.
		Assert.Equal(90f, HealthManager.HealthValue);
		Assert.False(Engine.Find("Rocket").activeSelf);
	}

	[Fact]
	public void HideGunsStopsFireAndDirectStartAndShowGunsBringThemBack() {
		Play.Returning();
		PlayerScript p = Load(true);
		p.hideGuns();
		Play.Run("wait 1.1", "key space down", "key space up");
		Assert.False(Engine.Find("Guns").activeSelf || Engine.Find("hudItems").activeSelf);
		// This 0 depends on Play.Fresh having reset Constants.Bullet_Fired to its launch value.
		Assert.Equal(0, Constants.Bullet_Fired);
		p.directStart(new Vector3(0, 0, -5));
		Assert.Equal(new Vector3(0, 0, -5), p.transform.position);
		Assert.True(Engine.Find("Guns").activeSelf && Engine.Find("hudItems").activeSelf);
		p.showGuns();
		Play.Run("key space down", "key space up");
		Assert.Equal(1, Constants.Bullet_Fired);
	}

	[Fact]
	public void GetLastAndGetIstEdgeCases() {
		Play.Fresh();
		PlayerScript p = Load();
		// GetLast returns the last n characters, the whole string when n exceeds its length, and
		// an empty string at 0; GetIst drops the first n, but returns the string unchanged when n
		// is 0 or not less than its length, as "ab" with 2 shows.
		Assert.Equal("ef", p.GetLast("abcdef", 2));
		Assert.Equal("abc", p.GetLast("abc", 3));
		Assert.Equal("ab", p.GetLast("ab", 5));
		Assert.Equal("", p.GetLast("abc", 0));
		Assert.Equal("cdef", p.GetIst("abcdef", 2));
		Assert.Equal("abc", p.GetIst("abc", 0));
		Assert.Equal("ab", p.GetIst("ab", 2));
		Assert.Equal("ab", p.GetIst("ab", 5));
	}
}
