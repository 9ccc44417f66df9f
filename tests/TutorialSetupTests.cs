/*
 * Checks that loading gameplay shows TutorialSign and hides MissionSign for a fresh player, and
 * does the reverse once every tutorial is marked done.
 */
using Xunit;

public class TutorialSetupTests {
	[Fact]
	public void FlipsTheListedObjectsForAReturningPlayerOnly() {
		Play.Fresh();
		Play.Run("load gameplay");
		Assert.True(Host.Named("TutorialSign").activeSelf);
		Assert.False(Host.Named("MissionSign").activeSelf);
		Play.Returning();
		Play.Run("load gameplay");
		Assert.False(Host.Named("TutorialSign").activeSelf);
		Assert.True(Host.Named("MissionSign").activeSelf);
	}
}
