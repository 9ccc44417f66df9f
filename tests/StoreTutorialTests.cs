/*
 * Drives the store tutorial from a fresh save, checking which dialogs are active, which buttons
 * have enabled colliders, and the scale and arrow position of the taught button. The flow goes
 * welcome, gun upgrade, shield upgrade, completion; afterwards every button in BUTTONS is open and
 * the store-tutorial preference is stored. Locked buttons ignore taps, and once completed the
 * tutorial object stays inactive on later loads.
 */
using UnityEngine;
using Xunit;

public class StoreTutorialTests {
	static readonly string[] BUTTONS = { "btnBack", "btnGunLeft", "btnGunRight", "btnHealthUpgrade", "btnShieldUpgrade", "btnUpgradeGun", "btnBuyGun", "btnSelectGun", "btnPlay" };

	static bool On(string name) {
		return Host.Named(name).activeSelf;
	}

	static bool Open(string name) {
		// A button counts as open when its collider is enabled.
		return Host.Named(name).GetComponent<Collider>().enabled;
	}

	static float Scale(string name) {
		return Host.Named(name).transform.localScale.x;
	}

	static float X(string name) {
		return Host.Named(name).transform.position.x;
	}

	[Fact]
	public void WalksThroughGunAndShieldUpgradesWithOnlyTheTaughtButtonOpen() {
		Play.Fresh();
		Play.Run("load store");
		Assert.True(On("bg") && On("welcomeDialog"));
		Assert.DoesNotContain(BUTTONS, Open);
		Play.Run("tap WelcomeContinue");
		Assert.True(On("upgradeGunDialog"));
		Assert.Equal(new[] { "btnUpgradeGun" }, System.Array.FindAll(BUTTONS, Open));
		// The quarter-second wait gives the button's scale-up and the arrow's movement time to
		// show before the checks below.
		Play.Run("tap UpgradeGunContinue", "wait 0.25");
		Assert.True(On("upgradeGunDetailsDialog") && !On("bg"));
		Assert.True(Scale("btnUpgradeGun") > 1f && X("upgradeGunArrow") < 0f);
		// One upgrade raises gun 1's damage from its starting 50, checked in
		// RefusesTapsOnLockedButtons, to 60.
		Assert.Contains("Gun 1 damage 60", Play.Run("tap btnUpgradeGun"));
		Assert.True(On("upgradeGunSuccessDialog") && !Open("btnUpgradeGun"));
		Assert.Equal(1f, Scale("btnUpgradeGun"));
		Play.Run("tap GunSuccessContinue");
		Assert.True(On("upgradeShieldDetailDialog") && Open("btnShieldUpgrade"));
		Play.Run("tap ShieldDetailContinue", "wait 0.25");
		Assert.True(On("upgradeShieldArrow") && Scale("btnShieldUpgrade") > 1f && X("upgradeShieldArrow") < 0f);
		Assert.Contains("Shield level 1", Play.Run("tap btnShieldUpgrade"));
		Assert.True(On("upgradeShieldSuccessDialog") && !Open("btnShieldUpgrade") && !On("upgradeShieldArrow"));
		Play.Run("tap ShieldSuccessContinue");
		Assert.True(On("tutorialCompleteDialog"));
		Play.Run("tap CompleteContinue");
		Assert.True(!On("tutorialCompleteDialog") && !On("bg"));
		Assert.All(BUTTONS, b => Assert.True(Open(b)));
		Assert.True(PreferenceManager.getStoreTutorialShown());
	}

	[Fact]
	public void RefusesTapsOnLockedButtons() {
		Play.Fresh();
		// Upgrade taps before and after WelcomeContinue must change neither stored value, and the
		// gun dialog that opened stays up.
		Play.Run("load store", "tap btnUpgradeGun", "tap btnShieldUpgrade", "tap WelcomeContinue", "tap btnShieldUpgrade");
		Assert.Equal(50, PreferenceManager.getAirGunDamage(0));
		Assert.Equal(0, PreferenceManager.getInvisiabilityLevel());
		Assert.True(On("upgradeGunDialog"));
	}

	[Fact]
	public void SwitchesItselfOffOnceCompletedAndIgnoresLaterUpgrades() {
		Play.Fresh();
		// Completing once and then reloading shows the completion outlasts a scene load.
		Play.Run("load store", "send StoreTutorial OnCompleteTutorialContinue", "load store");
		Assert.False(On("StoreTutorial"));
		Assert.Contains("Gun 1 damage 60", Play.Run("tap btnUpgradeGun", "tap btnShieldUpgrade"));
		Assert.True(Open("btnUpgradeGun") && Open("btnShieldUpgrade"));
		Assert.False(On("bg") || On("upgradeGunSuccessDialog") || On("upgradeShieldSuccessDialog"));
	}
}
