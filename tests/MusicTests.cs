/*
 * Exercises the background-music manager through scripted scene commands, reading the printed
 * "[sound]" lines and whether named AudioSources are playing. Each test starts from Play.Fresh, so
 * static state and stored preferences match launch.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MusicTests {
	static bool Playing(string name) {
		return Play.Get<AudioSource>(name).isPlaying;
	}

	[Fact]
	public void PlaysAndStopsTheMenuSoundsThroughTheSceneManager() {
		Play.Fresh();
		Play.Run("load menu");
		// Calling GetInstance between two menu loads lets the assertion below check that, after
		// the reload, the object named BGMusicManager is the one GetInstance returns.
		BGMusicManager.GetInstance();
		string output = Play.Run("load menu", "send BGMusicManager Play BG_MUSIC2", "send BGMusicManager Play COIN_COLLECTION");
		Assert.Same(Play.Get<BGMusicManager>("BGMusicManager"), BGMusicManager.GetInstance());
		Assert.Contains("[sound] BGMusic2", output);
		Assert.Contains("[sound] CoinCollection", output);
		Play.Run("send BGMusicManager StopSound BG_MUSIC2");
		Assert.False(Playing("BGMusic2"));
		// COMPLETE is started first so StopAllSounds is shown stopping a sound other than the
		// background track.
		Play.Run("send BGMusicManager Play COMPLETE", "send BGMusicManager StopAllSounds");
		Assert.False(Playing("Complete"));
	}

	[Fact]
	public void TheJingleStopsBGMusicKeepsItOffAndIgnoresRepeats() {
		Play.Fresh();
		// COMPLETE is sent twice with BG_MUSIC2 between them, so the single match below shows that
		// a repeat while the jingle plays prints nothing, and the background track stays off.
		string output = Play.Run("load menu", "send BGMusicManager Play COMPLETE", "send BGMusicManager Play BG_MUSIC2", "send BGMusicManager Play COMPLETE");
		Assert.Single(Regex.Matches(output, "sound\\] Complete"));
		Assert.False(Playing("BGMusic2"));
		// After 3.1 seconds the same BG_MUSIC2 request now starts, so the jingle keeps background
		// music off only for a limited time.
		Play.Run("wait 3.1", "send BGMusicManager Play BG_MUSIC2");
		Assert.True(Playing("BGMusic2"));
		Play.Run("send BGMusicManager Play COMPLETE");
		Assert.False(Playing("BGMusic2"));
		Assert.True(Playing("Complete"));
	}
}
