/*
 * Runs the menu tutorial first as a fresh player, who sees the welcome, the prompts from Play to
 * Level Start and the store swipe. It then runs as a returning player, for whom no marked object
 * is active and no button is scaled.
 */
using UnityEngine;
using Xunit;

public class MenuTutorialTests {
	static bool On(string name) {
		return Host.Named(name).activeSelf;
	}

	static float Scale(string name) {
		return Host.Named(name).transform.localScale.x;
	}

	[Fact]
	public void LeadsAFreshPlayerFromPlayToStoreAndLeavesAReturningOneAlone() {
		Play.Fresh();
		Assert.Contains("Welcome", Play.Run("load menu", "wait 0.3"));
		Assert.True(On("PlayButton"));
		Assert.True(Scale("LevelButton") < 1f);
		Play.Run("tap LevelButton", "wait 0.3");
		Assert.False(On("PlayButton"));
		Assert.True(On("LevelStart"));
		Assert.Equal(1f, Scale("LevelButton"));
		Assert.True(Scale("StartButton") > 1f);
		// WeaponSwipe must still be hidden at 1.9 s and shown by 2.1 s.
		Play.Run("tap StoreButton", "wait 1.9");
		Assert.False(On("WeaponSwipe"));
		Play.Run("wait 0.2");
		Assert.True(On("WeaponSwipe"));
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorial());

		Play.Returning();
		Assert.DoesNotContain("Welcome", Play.Run("load menu", "wait 0.3"));
		// No active object may pass SceneBuilder.Marked once the player is returning.
		Assert.DoesNotContain(Engine.Objects, o => o.activeSelf && SceneBuilder.Marked(o));
		Assert.Equal(1f, Scale("LevelButton"));
	}
}
