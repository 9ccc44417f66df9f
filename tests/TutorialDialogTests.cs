/*
 * Checks that the menu tutorial text is broken into lines of limited character count.
 */
using UnityEngine;
using Xunit;

public class TutorialDialogTests {
	[Fact]
	public void ShowsItsTextWrappedAtCharacterPerLine() {
		Play.Fresh();
		Play.Run("load menu");
		Assert.Equal("Aim at the enemy\nand tap fire to\ntake the shot.", Play.Get<TextMesh>("DescriptionTextMesh").text);
	}
}
