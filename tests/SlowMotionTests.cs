/*
 * Checks slow motion on level 5: it makes the same drag turn the camera further, sets
 * Time.timeScale to 0.1, drains the BreatherBar and needs a full refill before it works again. A
 * kill shot during slow motion ends the drain. BEGIN reloads the level so each measurement starts
 * from the same view.
 */
using UnityEngine;
using Xunit;

public class SlowMotionTests {
	static readonly string[] BEGIN = { "level 5", "load gameplay", "tap BtnBegin", "wait 4" };

	[Fact]
	public void SlowMotionAimsFasterDrainsTheBreatherBarThenRefillsBeforeItWorksAgain() {
		Play.Returning();
		Play.Run(BEGIN);
		Play.Run("drag 30 30 10");
		Vector3 normal = Play.Get<Camera>("MainCamera").transform.eulerAngles;
		Play.Run(BEGIN);
		Play.Run("tap BtnSloMo", "drag 30 30 10");
		Vector3 slow = Play.Get<Camera>("MainCamera").transform.eulerAngles;
		Assert.True(slow.y > normal.y * 1.2f);
		Assert.True(360f - slow.x > (360f - normal.x) * 1.2f);
		Play.Run("wait 5");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.InRange(Host.Named("BreatherBar").transform.localScale.x, 0.4f, 0.6f);
		Play.Run("wait 5.5");
		Assert.Equal(1f, Time.timeScale);
		// Tapping when the bar is only half refilled leaves timeScale at 1; only after another 5.5
		// s does the tap take effect.
		Play.Run("tap BtnSloMo", "wait 5");
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(Host.Named("BreatherBar").transform.localScale.x, 0.4f, 0.6f);
		Play.Run("wait 5.5", "tap BtnSloMo");
		Assert.Equal(0.1f, Time.timeScale);
	}

	[Fact]
	public void AKillShotEndsTheDrain() {
		Play.Returning();
		Play.Run(BEGIN);
		Play.Run("tap BtnSloMo", "wait 9.5", "send SoldierB DieAfter 0", "wait 0.1", "move SoldierA 0 -0.75 25", "tap BtnFire");
		float bar = Host.Named("BreatherBar").transform.localScale.x;
		float fastest = 0f;
		for (int i = 0; i < 24; i++) {
			Play.Run("wait 0.25");
			fastest = Mathf.Max(fastest, Time.timeScale);
		}
		// Over six seconds of sampling the fastest scale seen is 0.75, so the kill shot eases time
		// up without reaching 1 in that window.
		Assert.Equal(0.75f, fastest);
		Play.Run("wait 5");
		Assert.Equal(bar, Host.Named("BreatherBar").transform.localScale.x);
	}
}
