/*
 * Builds the menu and store scenes in code and provides the music and dialog pieces that
 * GameplayScene also uses. Menu and Store each create their objects and button routing and end
 * with Wire, so references set explicitly are kept and empty ones are filled by name.
 */
using UnityEngine;
using static SceneBuilder;

// The game's scenes, built in code as Unity would load them (engine scenes are not written).
public class Scenes {
	public static void Menu() {
		GameObject menu = Make("MenuTutorial", null, typeof(Sniper3DMenuTutorialManager));
		foreach (string name in new string[] { "PlayButton", "PlayHandAnim", "LevelStart", "GunShop", "WeaponSwipe", "WeaponBuy", "WeaponSelect" }) {
			Prompt(name, menu);
		}
		// Both menu buttons send to the tutorial manager's own object; StartButton has no button
		// component.
		Button("LevelButton", menu, menu, "ForceLevelStart");
		Make("StartButton", menu);
		Button("StoreButton", menu, menu, "ForceWeaponSwipe");
		Music();
		Dialog("Aim at the enemy and tap fire to take the shot.", 16);
		// Ten units back from the origin; only the custom hand uses this camera.
		Camera cam = At(Make("MenuCamera", null, typeof(Camera)), 0f, 0f, -10f).GetComponent<Camera>();
		Hand("HandVertical").IsVertical = true;
		Hand("HandHorizontal").IsHorizontal = true;
		Hand("HandAcross").IsAcross = true;
		Sniper3DHandAnimation curve = Hand("HandCurve");
		curve.IsAlongCurve = true;
		// The curve rises 20 units between two ends 20 units apart.
		curve.Vectors = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(10f, 20f, 0f), new Vector3(20f, 0f, 0f) };
		Sniper3DHandAnimation custom = Hand("HandCustom");
		custom.IsCustom = true;
		custom.cam = cam;
		custom.DirectedTo = At(Make("HandTarget"), 2f, 1f, 0f).transform;
		custom.Hand = Make("HandTexture", null, typeof(GUITexture)).GetComponent<GUITexture>();
		Wire();
	}

	static Sniper3DHandAnimation Hand(string name) {
		Sniper3DHandAnimation hand = Make(name).AddComponent<Sniper3DHandAnimation>();
		// Every hand moves 20 units on each axis over 0.5 s, and the caller then sets which motion
		// it uses.
		hand.VerticalUnits = hand.HorizontalUnits = hand.AcrossUnits = 20f;
		hand.AnimationTime = 0.5f;
		return hand;
	}

	public static void Music() {
		GameObject music = Make("BGMusicManager", null, typeof(BGMusicManager));
		// A looping 30 s background track, a 3 s Complete sound, and CoinCollection at the default
		// 1 s.
		Sound("BGMusic2", music, 30f).loop = true;
		Sound("Complete", music, 3f);
		Sound("CoinCollection", music);
	}

	public static void Dialog(string text, int perLine) {
		Sniper3DTutorialDialog dialog = Make("TutorialDialog", null, typeof(Sniper3DTutorialDialog)).GetComponent<Sniper3DTutorialDialog>();
		dialog.DescriptionText = text;
		dialog.CharacterPerLine = perLine;
		Make("DescriptionTextMesh", dialog.gameObject, typeof(TextMesh));
	}

	public static void Store() {
		GameObject store = Make("Store", null, typeof(NewStoreScript));
		GameObject tutorial = Make("StoreTutorial", null, typeof(StoreTutorial));
		foreach (string name in new string[] { "bg", "welcomeDialog", "upgradeGunDialog", "upgradeGunDetailsDialog", "upgradeGunSuccessDialog", "upgradeShieldDetailDialog", "upgradeShieldSuccessDialog", "tutorialCompleteDialog", "upgradeShieldArrow" }) {
			Prompt(name, tutorial);
		}
		// Not a prompt, so it is visible at load and unlisted by 'show', unlike the shield arrow.
		Make("upgradeGunArrow", tutorial);
		// Each continue button is a child of its dialog prompt, so it stays hidden until that
		// dialog is shown.
		Button("WelcomeContinue", Engine.Find("welcomeDialog"), tutorial, "OnWelcomeContinuePressed");
		Button("UpgradeGunContinue", Engine.Find("upgradeGunDialog"), tutorial, "OnUpgradeGunContinuePressed");
		Button("GunSuccessContinue", Engine.Find("upgradeGunSuccessDialog"), tutorial, "OnGunUpgradeSuccessContinue");
		Button("ShieldDetailContinue", Engine.Find("upgradeShieldDetailDialog"), tutorial, "OnUpgradeShieldContinuePressed");
		Button("ShieldSuccessContinue", Engine.Find("upgradeShieldSuccessDialog"), tutorial, "OnShieldUpgradeSuccessContinue");
		Button("CompleteContinue", Engine.Find("tutorialCompleteDialog"), tutorial, "OnCompleteTutorialContinue");
		foreach (string name in new string[] { "btnBack", "btnGunLeft", "btnGunRight", "btnHealthUpgrade", "btnBuyGun", "btnSelectGun", "btnPlay" }) {
			// Built with no target and no method name.
			Button(name, store, null, null);
		}
		Button("btnUpgradeGun", store, store, "OnUpgradeGunPressed");
		Button("btnShieldUpgrade", store, store, "OnUpgradeShieldPressed");
		Wire();
	}
}
