/*
 * Unit checks of three Constants helpers, namely word wrapping, angle wrapping with clamping, and
 * a conditional append that also writes a console line.
 */
using System;
using System.IO;
using Xunit;

public class ConstantsTests {
	[Fact]
	public void ResolveTextSizeWrapsWholeWordsAtTheLineLength() {
		Play.Fresh();
		// "aa bb" is exactly 5 characters, so "cc" starts a new line. A word longer than the
		// limit, such as abcdefg with 3, stays whole on its own line.
		Assert.Equal("aa bb\ncc", Constants.ResolveTextSize("aa bb cc", 5));
		Assert.Equal("abcdefg\na b", Constants.ResolveTextSize("abcdefg a b", 3));
		Assert.Equal("abc", Constants.ResolveTextSize("abc", 10));
	}

	[Fact]
	public void ClampAngleWrapsPastAFullTurnThenClamps() {
		Play.Fresh();
		// -730 loses two full turns to become -10, which is inside -90..90. 100 needs no wrap and
		// is clamped to 90.
		Assert.Equal(-10f, Constants.ClampAngle(-730f, -90f, 90f), 3);
		Assert.Equal(10f, Constants.ClampAngle(730f, -90f, 90f), 3);
		Assert.Equal(90f, Constants.ClampAngle(100f, -90f, 90f));
		Assert.Equal(-90f, Constants.ClampAngle(-100f, -90f, 90f));
	}

	[Fact]
	public void AppendIfContainsAndLogAppendsAndLogsOnlyWithTheMark() {
		Play.Fresh();
		string s = "Welcome_";
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			Constants.AppendIfContainsAndLog(ref s, "Play", "Store");
			// The first mark, Store, is absent, so nothing changes or logs. Welcome is present, so
			// Play is appended and the new string is logged with a GA prefix.
			Constants.AppendIfContainsAndLog(ref s, "Play", "Welcome");
		} finally {
			Console.SetOut(console);
		}
		Assert.Equal("Welcome_Play", s);
		Assert.Equal("GA Welcome_Play", log.ToString().Trim());
	}
}
