using UnityEngine;
using Xunit;

public class SlowMotionTests {
	static readonly string[] BEGIN = { "level 5", "load gameplay", "tap BtnBegin", "wait 4" };

	[Fact]
	public void SlowMotionAimsFasterDrainsTheBreatherBarThenRefillsBeforeItWorksAgain() {
		Play.Returning();
		Play.Run(BEGIN);
		Play.Run("drag 30 0 10");
		float normal = Play.Get<Camera>("MainCamera").transform.eulerAngles.y;
		Play.Run(BEGIN);
		Play.Run("tap BtnSloMo", "drag 30 0 10");
		Assert.True(Play.Get<Camera>("MainCamera").transform.eulerAngles.y > normal * 1.2f);
		Play.Run("wait 5");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.InRange(Host.Named("BreatherBar").transform.localScale.x, 0.4f, 0.6f);
		Play.Run("wait 5.5");
		Assert.Equal(1f, Time.timeScale);
		Play.Run("tap BtnSloMo", "wait 5");
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(Host.Named("BreatherBar").transform.localScale.x, 0.4f, 0.6f);
		Play.Run("wait 5.5", "tap BtnSloMo");
		Assert.Equal(0.1f, Time.timeScale);
	}
}
