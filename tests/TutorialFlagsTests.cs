/*
 * Round-trips each tutorial flag through PlayerPrefs: after DeleteAll they read false, each
 * setter's value reads back, and clearing one flag leaves its neighbour set. The assembly
 * attribute turns off parallel test runs, since all tests share PlayerPrefs, Console output and
 * the game's static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TutorialFlagsTests {
	[Fact]
	public void FlagsAreNotDoneByDefaultAndReadBackAsSet() {
		PlayerPrefs.DeleteAll();
		Assert.False(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
		Assert.False(Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun());
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial3(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorial(true);
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2());
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3());
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughMenuTutorial());
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorial());
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun());
		// Clearing GamePlayTutorial2 alone shows each flag has its own key, as Tutorial3 stays
		// true.
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial2(false);
		Assert.False(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2());
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3());
	}
}
