/*
 * Walks the three gameplay tutorial missions step by step through Play scripts. Each test checks
 * which prompts are shown, where the camera aims, the time scale and the saved tutorial
 * preferences. Preferences are set in the script to start at the second or third mission. The last
 * test sends each step's message directly and checks its effect.
 */
using UnityEngine;
using Xunit;

public class GameplayTutorialTests {
	static bool Shown(string name) {
		// activeSelf reads only the object's own flag, not whether its parents are active.
		return Host.Named(name).activeSelf;
	}

	// The camera looks straight at the enemy's head.
	static void AssertAimsAt(string enemy) {
		Transform cam = Host.Named("MainCamera").transform;
		Vector3 head = Host.Named(enemy).transform.FindChild("Head").position;
		// A dot product above 0.999 between unit vectors means an angle under about 2.56 degrees
		// between the view and the head.
		Assert.True(Vector3.Dot(cam.forward, (head - cam.position).normalized) > 0.999f);
	}

	[Fact]
	public void FirstMissionLeadsFromBeginThroughDragZoomAndFireToTheKill() {
		Play.Fresh();
		Play.Run("level 1", "load gameplay");
		Assert.True(Shown("BeginButton"));
		Play.Run("tap BtnBegin", "wait 11");
		Assert.True(Shown("Drag"));
		Assert.False(Shown("BeginButton"));
		Play.Run("drag -20 30 60", "wait 0.5");
		Assert.True(Shown("ZoomButton"));
		AssertAimsAt("TutorialEnemy");
		Play.Run("tap BtnZoom", "wait 1");
		Assert.True(Shown("FireButton"));
		Play.Run("tap BtnFire");
		Assert.False(Shown("FireButton"));
		Assert.False(Play.Get<EnemyScript>("TutorialEnemy").IsAlive);
		Play.Run("wait 12");
		// The kill shot still reads the tutorial as not done; it is recorded when the level is left.
		Assert.EndsWith(":TapFire2", Constants.EventTutorialString);
		Assert.False(Shown("Elimination"));
		// The flag is still false here and becomes true only once the next level loads.
		Assert.False(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
		Play.Run("level 2", "load gameplay");
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial());
		Assert.False(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2());
		Assert.False(Shown("TutorialSign"));
	}

	[Fact]
	public void SecondMissionPromptsTheZoomScopeAndTheHostageRunsAfterTheKillShot() {
		Play.Fresh();
		// Marking the first tutorial done makes level 2 the second mission, which prompts the zoom
		// scope.
		Play.Run("pref SNIPER3D_GAMEPLAY_TUTORIAL 1", "level 2", "load gameplay", "tap BtnBegin", "wait 11");
		Assert.True(Shown("ZoomButton"));
		Play.Run("tap BtnZoom", "wait 1");
		Assert.True(Shown("ZoomScope"));
		Play.Run("tap BtnFire", "wait 16");
		Assert.Equal("HOSTAGE_RUNNING", Play.Get<Animator>("HostageModel").state);
		// With precision 1 both values are rounded to one decimal, so the hostage must end near z
		// 12.
		Assert.Equal(12f, Host.Named("Hostage").transform.position.z, 1);
		Play.Run("load menu");
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2());
	}

	[Fact]
	public void ThirdMissionForcesSlowMotionAndHoldsTimeUntilThePlayerPressesIt() {
		Play.Fresh();
		Play.Run("pref SNIPER3D_GAMEPLAY_TUTORIAL 1", "pref SNIPER3D_GAMEPLAY_TUTORIAL2 1", "level 3", "load gameplay", "tap BtnBegin", "wait 11");
		Play.Run("tap BtnZoom", "wait 1", "tap BtnFire", "wait 1");
		Assert.Equal(0.5f, Host.Named("SlowMoEnemy").transform.FindChild("healthBarRoot").FindChild("healthBar").localScale.x);
		Assert.True(Shown("SlowMO"));
		// Time.timeScale of 0 after 7 more seconds shows the game frozen while ForceSlowMO waits
		// for the player. Tapping slow motion then sets the scale to 0.1.
		Play.Run("wait 7");
		Assert.True(Shown("ForceSlowMO"));
		Assert.True(Shown("SlowMoBlockers"));
		Assert.Equal(0f, Time.timeScale);
		AssertAimsAt("SlowMoEnemy");
		Play.Run("tap BtnSloMo", "wait 1");
		Assert.Equal(0.1f, Time.timeScale);
		Play.Run("tap BtnFire", "wait 15");
		Assert.True(Play.Get<EnemyScript>("SlowMoEnemy").IsDead);
		Assert.Equal(1f, Time.timeScale);
		Play.Run("load menu");
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3());
	}

	[Fact]
	public void StepsCalledFromOutsideDoWhatTheySay() {
		Play.Fresh();
		Play.Run("level 1", "load gameplay", "tap BtnBegin", "wait 11", "drag -20 30 60", "wait 0.5", "send TutorialManager ReInforceZoom");
		Assert.True(Shown("ZoomButton"));
		Assert.False(Play.Get<MouseLook>("MainCamera").MovementTutorialOverride);
		// The event string records each step once per visit, each prefixed by a colon, so
		// DragToTarget appears twice.
		Assert.Equal(":DragToTarget:TapFire1:DragToTarget", Constants.EventTutorialString);
		// The enemy is placed and the camera put in tutorial mode before aiming, so the hand guide
		// and camera can turn to it.
		Play.Run("move SecondEnemy 20 0.75 80", "send MainCamera TutorialStarted true", "send TutorialManager AimSeconEnemy", "wait 0.2");
		Assert.Equal(Host.Named("SecondEnemy").transform, Play.Get<Sniper3DHandAnimation>("tutorialHandGuide").DirectedTo);
		Assert.True(Shown("FireButton"));
		AssertAimsAt("SecondEnemy");
		Play.Run("send TutorialManager EnableFire");
		Assert.True(Shown("Fire1"));
		Assert.False(Shown("Breather"));
		Play.Run("send TutorialManager ForceElimination", "send TutorialManager ForceBeginButton");
		Assert.True(Shown("Elimination"));
		Assert.False(Shown("BeginButton"));
	}
}
