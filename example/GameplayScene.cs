/*
 * Builds the gameplay scene in code for the level in Constants.Selected_Level. Build makes the
 * level list, managers, sounds and inactive prefab templates, then calls Hud, Player, Tutorial and
 * Enemies in that order, because each later step finds objects by name that an earlier one made.
 * It ends with Wire, which fills the public references still left empty by object name. Enemies
 * gives levels 1, 2 and 3 their own cast and shares one layout among all other levels.
 */
using System;
using UnityEngine;
using static SceneBuilder;

// The gameplay scene: the player with its sniper camera, the HUD, the managers and the level's
// enemies. The camera stands at (0, 1.5, 0) looking along +z; what stands on that line is hit.
public class GameplayScene {
	/// <summary>
	/// Death animation states; Body adds an event at time 1 of each, which sends the enemy's own
	/// object DeclareDead.
	/// </summary>
	static readonly string[] DEATHS = { "FLYING_DEATH", "STANDING_DEATH", "DEATH_LEFT", "DEATH_RIGHT", "DEATH_BACK", "DEATH_FRONT" };

	public static void Build() {
		int level = Constants.Selected_Level;
		LMC lmc = Make("LMC", null, typeof(LMC)).GetComponent<LMC>();
		// Entry n describes level n, so index 0 is level 1. The trailing numbers are the level's
		// enemy counts, stored as given: level 4 lists one count of 2, and level 5 lists two
		// counts of 1.
		lmc.levels = new LevelData[] {
			Level(LevelData.MissionType.StandAndDeliver, "Take out the target before he reaches the convoy.", 1),
			Level(LevelData.MissionType.StandAndDeliver, "The target holds a hostage. Free her with one clean shot.", 1),
			Level(LevelData.MissionType.StandAndDeliver, "Use slow motion to take the moving target.", 1),
			Level(LevelData.MissionType.PointAtoB, "Stop the soldiers before they reach the exit.", 2),
			Level(LevelData.MissionType.StandAndDeliver, "Eliminate the patrol before it spots you.", 1, 1)
		};
		Make("Env").tag = "Env";
		Make("GAManager", null, typeof(GAManager));
		Scenes.Music();
		Scenes.Dialog("Drag to aim, zoom in and fire.", 16);
		GameObject sounds = Make("SoundManager", null, typeof(SoundManager));
		sounds.tag = "SoundManager";
		foreach (string name in new string[] { "Die", "Fire", "PlayerHit", "ZoomOn", "Complete", "Ambient", "Trains" }) {
			Sound(name, sounds);
		}
		GameObject container = Make("AudioContainer");
		// The tag lets Constants.getAudioFromContainer find this object and fetch SniperReload or
		// AutoReload by child name.
		container.tag = "AudioContainer";
		Sound("SniperReload", container);
		Sound("AutoReload", container);
		GameObject prefabs = Make("Prefabs");
		// Deactivating the parent keeps every template later made under Prefabs out of the active
		// scene.
		prefabs.SetActive(false);
		PoolingSystem pool = Make("PoolingSystem", null, typeof(PoolingSystem)).GetComponent<PoolingSystem>();
		// Wire never fills array fields, because an array type is not a UnityEngine.Object, so
		// arrays such as this one are set by hand. The 24 pooled gun sounds, each 0.3 s long,
		// match the 24 gun sections built in Player.
		pool.prefabs = new GameObject[24];
		for (int i = 0; i < 24; i++) {
			pool.prefabs[i] = Sound("Gun" + (i + 1), prefabs, 0.3f).gameObject;
		}
		PoolHandler pools = Make("PoolHandler", null, typeof(PoolHandler)).GetComponent<PoolHandler>();
		pools.splatPrefab = Make("BloodSplatPrefab", prefabs, typeof(BloodSplatScript), typeof(tk2dSpriteAnimator)).GetComponent<BloodSplatScript>();
		pools.shellPrefab = Make("ShellPrefab", prefabs);
		// Four objects share the name FireEffect; a lookup by name would only ever return the
		// first of them.
		pools.fireEffectPrefabs = new GameObject[] { Make("FireEffect", prefabs), Make("FireEffect", prefabs), Make("FireEffect", prefabs), Make("FireEffect", prefabs) };
		// Order matters: Player looks up the HUD's buttons, Tutorial reads BtnZoom and BtnFire,
		// and Enemies reads TutorialManager.
		Hud();
		Player(level);
		Tutorial();
		// The clamp keeps the index in range for any level: level 0 reads entry 0 (level 1) and
		// level 9 reads entry 4 (level 5), while Enemies still gets the raw level.
		Enemies(level, lmc.levels[Mathf.Clamp(level, 1, 5) - 1].missionType);
		// This must come last. Wire fills only fields that are still null, so the references set
		// above stay as they are, and an object made after this call would not be linked.
		Wire();
	}

	static LevelData Level(LevelData.MissionType type, string message, params int[] enemyCount) {
		LevelData data = new LevelData();
		data.missionType = type;
		data.message = message;
		data.enemyCount = enemyCount;
		return data;
	}

	/// <summary>
	/// The zoom and fire buttons start with no message target; Player points them at the camera
	/// later.
	/// </summary>
	static void Hud() {
		GameObject hud = Make("Hud", null, typeof(HudScript));
		hud.tag = "Hud";
		// Prompts start inactive, and the host's 'show' lists them only while they are active.
		foreach (string name in new string[] { "aim", "zoomScope", "hudItems", "gameItems", "headShotText", "distanceShotText", "civilianWarning", "hittingEnemy", "missionDetailDialog", "TutorialPanel" }) {
			Prompt(name, hud);
		}
		Make("BreatherBar", hud);
		Make("healthBar", hud);
		Make("enemiesLeftText", hud, typeof(TextMesh));
		Make("hudCamera", hud, typeof(Camera)).GetComponent<Camera>().enabled = false;
		GameObject items = Engine.Find("hudItems");
		GameObject game = Engine.Find("gameItems");
		Button("BtnSloMo", items, hud, "OnSloMoPressed");
		// No target yet; Player routes enableShield to the player object.
		Button("BtnShield", items, null, "enableShield");
		foreach (string name in new string[] { "BtnZoom", "BtnFire", "BtnFire2" }) {
			// BtnZoom sends ToggleZoom on click and nothing on release; BtnFire and BtnFire2 send
			// onDown and onUp.
			GameObject button = Button(name, game, null, name == "BtnZoom" ? "ToggleZoom" : "onDown", name == "BtnZoom" ? null : "onUp");
			button.AddComponent<tk2dSprite>();
			// These buttons have a single tween position, so only index 0 is valid for
			// MoveToPostion, which slides to (300, -200, 0).
			button.AddComponent<AnimateTweenUsingPositionArray>().positions = new Vector3[] { new Vector3(300f, -200f, 0f) };
		}
	}

	/// <summary>
	/// Builds the camera rig with MouseLook and the gun sections, the begin screen and the killshot
	/// rig, then links PlayerScript. It finds hudItems, gameItems, zoomScope and the buttons, so
	/// Hud must have run first.
	/// </summary>
	static void Player(int level) {
		GameObject player = Make("Player", null, typeof(PlayerScript));
		player.tag = "Player";
		BoxCollider body = player.AddComponent<BoxCollider>();
		body.center = new Vector3(0f, 0.5f, 0f);
		body.size = Vector3.one;
		// The rig sits 1.5 units above the player, and every camera child inherits that height.
		GameObject parent = At(Make("CameraParent", player), 0f, 1.5f, 0f);
		GameObject cam = Make("MainCamera", parent, typeof(Camera), typeof(CameraFade), typeof(DragRecognizer), typeof(FingerDownDetector), typeof(MouseLook));
		cam.tag = "MainCamera";
		MouseLook look = cam.GetComponent<MouseLook>();
		look.drag = cam.GetComponent<DragRecognizer>();
		look.noZoomSensitivity = 1f;
		look.zoomSensitivity = 0.5f;
		look.isZoomSlider = level == 2;
		if (level == 1) {
			// Level 1's intro turns the camera by (-6, -12, 0) and back.
			cam.transform.localEulerAngles = new Vector3(8f, 20f, 0f);
		}
		foreach (string name in new string[] { "bulletCastPoint", "shellTransform", "Character_Hands", "CharacterReferences", "promoPanel", "reloadText", "Killshot2Cam", "killshotParticle" }) {
			Make(name, cam);
		}
		Engine.Find("Killshot2Cam").AddComponent<Animation>();
		Engine.Find("Killshot2Cam").AddComponent<Camera>();
		Engine.Find("promoPanel").SetActive(false);
		Make("bullet", cam, typeof(BulletSound));
		Make("dummy", cam, typeof(DummyScript));
		foreach (string name in new string[] { "BulletHitSound", "SloMoSound", "shellSound" }) {
			Sound(name, cam);
		}
		GameObject intro = Make("Intro", parent, typeof(Animation));
		// The event is added before Play so that it fires on this run. StartAnimationComplete
		// stays false until 2 s in, which is 120 host frames.
		intro.GetComponent<Animation>().AddClipEvent("Intro", 2f, () => look.StartAnimationComplete = true);
		intro.GetComponent<Animation>().Play("Intro");
		GameObject sniper = Make("SniperAnimator", cam, typeof(Animator));
		Make("SniperBody", sniper, typeof(SkinnedMeshRenderer));
		Make("SniperMan", cam, typeof(SkinnedMeshRenderer));
		GameObject guns = Make("Guns", cam);
		look.GunsSection = new GameObject[24];
		look.MuzzleFlash = new GameObject[24];
		look.fireEffectTransform = new GameObject[24];
		look.SGAnimation = new SpecialGunAnimScript[8];
		for (int i = 0; i < 24; i++) {
			look.GunsSection[i] = Make("GunSection" + (i + 1), guns);
			Make("Muzzle" + (i + 1), look.GunsSection[i], typeof(Sniper3DCannonEmitPoint));
			look.MuzzleFlash[i] = Make("MuzzleFlash" + (i + 1), look.GunsSection[i]);
			look.MuzzleFlash[i].SetActive(false);
			look.fireEffectTransform[i] = look.GunsSection[i];
			if (look.isSpecialGun(i)) {
				look.GunsSection[i].AddComponent<Animator>();
				// Indexes below 20 go to slot i - 8 and the rest to slot i - 16, so gun index 8
				// fills slot 0 and index 20 fills slot 4.
				look.SGAnimation[i < 20 ? i - 8 : i - 16] = look.GunsSection[i].AddComponent<SpecialGunAnimScript>();
			}
		}
		look.bullets = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			look.bullets[i] = Make("bullet" + (i + 1), guns);
		}
		GameObject begin = Make("beginScreen", null);
		Make("beginScreenCamera", begin);
		Make("beginScreenObjective", begin, typeof(TextMesh));
		Make("d2txt", begin, typeof(TextMesh));
		Button("BtnBegin", begin, cam, "OnBeginPressed");
		Make("gunCapacity", Engine.Find("gameItems"), typeof(TextMesh));
		Make("gunBullets", Engine.Find("gameItems"), typeof(TextMesh));
		Make("scopeSlider", Engine.Find("zoomScope"), typeof(ScopeZoomScript));
		// These lookups rely on Hud having given the buttons a tk2dSprite and an
		// AnimateTweenUsingPositionArray.
		look.FireButton = new tk2dSprite[] { Engine.Find("BtnFire").GetComponent<tk2dSprite>(), Engine.Find("BtnFire2").GetComponent<tk2dSprite>() };
		look.Fire1 = Engine.Find("BtnFire").GetComponent<AnimateTweenUsingPositionArray>();
		look.Fire2 = Engine.Find("BtnFire2").GetComponent<AnimateTweenUsingPositionArray>();
		look.ZoomButton = Engine.Find("BtnZoom").GetComponent<AnimateTweenUsingPositionArray>();
		GameObject bullet = Make("killShotBullet", Make("KillShot"));
		Make("Fire Burst", bullet);
		Make("KillShotCamera", bullet, typeof(Animation), typeof(Camera));
		Make("killshotShell", bullet, typeof(Renderer));
		Make("bullet2", bullet, typeof(TrailRenderer));
		// Hides the killshot bullet together with its camera, trail and shell.
		bullet.SetActive(false);
		Bullet bulletPrefab = Make("bulletPrefab", Engine.Find("Prefabs"), typeof(Bullet)).GetComponent<Bullet>();
		bulletPrefab.explosionPrefab = Make("explosionPrefab", Engine.Find("Prefabs"), typeof(Explosion)).GetComponent<Explosion>();
		look.bulletPrefab = bulletPrefab;
		PlayerScript script = player.GetComponent<PlayerScript>();
		script.hudScript = Engine.Find("Hud").GetComponent<HudScript>();
		script.controlScript = look;
		script.guns = guns;
		script.HUDItems = Engine.Find("hudItems");
		script.GameItems = Engine.Find("gameItems");
		Make("shield", player).transform.localScale = Vector3.zero;
		Make("timer", player, typeof(Timer));
		Make("radar", player, typeof(Radar));
		Make("BloodSplat", player, typeof(tk2dSpriteAnimator));
		Make("hitSprite", player, typeof(tk2dSprite)).SetActive(false);
		Sound("completeSound", player);
		// Finishes the button routing that Hud left open.
		Engine.Find("BtnShield").GetComponent<tk2dUIItem>().sendMessageTarget = player;
		foreach (string name in new string[] { "BtnZoom", "BtnFire", "BtnFire2" }) {
			Engine.Find(name).GetComponent<tk2dUIItem>().sendMessageTarget = cam;
		}
	}

	/// <summary>
	/// Highlights are plain objects rather than prompts, so 'show' never lists them.
	/// </summary>
	static void Tutorial() {
		GameObject manager = Make("TutorialManager", null, typeof(Sniper3DGameplayTutorialManager));
		foreach (string name in new string[] { "BeginButton", "ZoomButton", "FireButton", "ZoomScope", "Drag", "SlowMO", "Elimination", "ForceSlowMO", "ZoomAnim", "FireAnim", "Zoom1", "Fire1", "Breather", "SlowMoBlockers" }) {
			Prompt(name, manager);
		}
		foreach (string name in new string[] { "BeginHighlight", "ToggleZoomHighlight", "BreatherHighlight", "ZoomScopeHighlight", "FireHighlight" }) {
			Make(name, manager);
		}
		Sniper3DGameplayTutorialManager tutorial = manager.GetComponent<Sniper3DGameplayTutorialManager>();
		tutorial.Zoom = Engine.Find("BtnZoom").GetComponent<AnimateTweenUsingPositionArray>();
		tutorial.Fire = Engine.Find("BtnFire").GetComponent<AnimateTweenUsingPositionArray>();
		Make("tutorialHandGuide", manager, typeof(Sniper3DHandAnimation));
		GameObject setup = Make("TutorialSetup", null, typeof(TutorialSetup));
		setup.GetComponent<TutorialSetup>().TutorialObjects = new GameObject[] { Make("TutorialSign", setup), Make("MissionSign", setup) };
		Engine.Find("MissionSign").SetActive(false);
	}

	/// <summary>
	/// Levels 1 to 3 get their own cast, and every other level, 0 and 4 upward included, gets the
	/// two-soldier layout. Every level also gets the bonus soldier, the civilian, the barrels, the
	/// train gun, the run destination and the rocket.
	/// </summary>
	static void Enemies(int level, LevelData.MissionType mission) {
		EnemySpawnManager spawner = Make("EnemySpawnManager", null, typeof(EnemySpawnManager)).GetComponent<EnemySpawnManager>();
		spawner.enemyData = new EnemyDO();
		// Level 3's slow-motion target gets 200 health instead of 100.
		spawner.enemyData.health = level == 3 ? 200f : 100f;
		spawner.enemyData.moveSpeed = 4f;
		// stopDistance is 100 for levels below 4 and 20 from level 4 on.
		spawner.enemyData.stopDistance = level < 4 ? 100f : 20f;
		spawner.enemyData.recycleDelay = 2f;
		spawner.exitTransform = At(Make("ExitTrigger", null, typeof(BoxCollider)), 0f, 0f, 8f).transform;
		spawner.exitTransform.GetComponent<BoxCollider>().isTrigger = true;
		spawner.exitTransform.GetComponent<BoxCollider>().size = new Vector3(20f, 4f, 1f);
		// Only PointAtoB missions keep the exit active, and with Build's list and clamp that means
		// level 4 alone.
		spawner.exitTransform.gameObject.SetActive(mission == LevelData.MissionType.PointAtoB);
		if (level == 1) {
			// Level 1 gets two tutorial soldiers at x = ±10, 40 out, each with a wide aim area.
			// Only the first goes to the spawner; the second goes to the tutorial manager.
			EnemySoldierScript first = Soldier("TutorialEnemy", 10f, 0f, 40f, true);
			Aim(first, "TutorialEnemy");
			Aim(Soldier("SecondEnemy", -10f, 0f, 40f, false), "Tutorial2ndEnemy");
			Engine.Find("TutorialManager").GetComponent<Sniper3DGameplayTutorialManager>().SecondEnemy = Engine.Find("SecondEnemy").transform;
			spawner.soldiers = new EnemySoldierScript[] { first };
		} else if (level == 2) {
			// The kidnapper stands on the camera's line; the hostage is 3 units to the side and 2
			// farther out.
			spawner.soldiers = new EnemySoldierScript[] { Soldier("Kidnapper", 0f, -0.75f, 30f, true) };
			GameObject hostage = At(Make("Hostage", null, typeof(ModelAnimatorScript)), 3f, 0f, 32f);
			hostage.tag = Constants.Hostage;
			Make("HostageModel", hostage, typeof(Animator));
		} else if (level == 3) {
			// Level 3's single target is tagged as the first enemy and is also handed to the
			// tutorial as its slow-motion enemy.
			EnemySoldierScript target = Soldier("SlowMoEnemy", 5f, 0f, 40f, true);
			target.tag = Constants.FirstEnemy;
			Make("HeadMarker", target.gameObject, typeof(Sniper3DTutorialEnemyHead)).GetComponent<Sniper3DTutorialEnemyHead>().Head = target.Head.transform;
			Engine.Find("TutorialManager").GetComponent<Sniper3DGameplayTutorialManager>().SlowMOTutorialEnemy = target.gameObject;
			spawner.soldiers = new EnemySoldierScript[] { target };
		} else {
			// Only SoldierA gets a NavMeshAgent.
			spawner.soldiers = new EnemySoldierScript[] { Soldier("SoldierA", 30f, 0f, 50f, true), Soldier("SoldierB", -30f, 0f, 50f, false) };
		}
		// The bonus soldier and the civilian stay outside the spawner's list; the bonus soldier's
		// target is the civilian.
		EnemySoldierScript bonus = Soldier("BonusSoldier", 6f, 0f, 86f, true);
		bonus.IsBonus = true;
		EnemySoldierScript civilian = Soldier("Civilian", -30f, 0f, 60f, true);
		civilian.isSoldier = false;
		civilian.isCivilian = true;
		civilian.IsCop = true;
		civilian.isRayCastFire = true;
		bonus.target = civilian.gameObject;
		// One barrel is on the camera's line at x = 0 and one is at x = 8, both 80 units out.
		GameObject barrel = Barrel("barrel", 0f, 80f);
		Barrel("Barrel2", 8f, 80f);
		GameObject train = At(Make("TrainGun", null, typeof(BoxCollider), typeof(Renderer)), -8f, 0f, 85f);
		train.tag = "TrainGun";
		train.layer = LayerMask.NameToLayer("TrainGuns");
		Make("TrainGunBarrel", train, typeof(Renderer));
		Make("RunDestination").tag = Constants.RunDestination;
		At(Engine.Find("RunDestination"), 50f, 0f, 60f);
		// The rocket trigger sits 20 units behind the player and carries 10 damage.
		GameObject rocket = At(Make("Rocket", null, typeof(RocketScript), typeof(BoxCollider)), 0f, 0.5f, -20f);
		rocket.GetComponent<BoxCollider>().isTrigger = true;
		rocket.GetComponent<RocketScript>().damage = 10f;
	}

	/// <summary>
	/// Each barrel gets its own explosion templates named after it, such as barrelExplosion and
	/// Barrel2Explosion.
	/// </summary>
	static GameObject Barrel(string name, float x, float z) {
		GameObject barrel = At(Make(name, null, typeof(BoxCollider), typeof(Renderer), typeof(BarrelHealthScript)), x, 0f, z);
		barrel.tag = "Barrel";
		barrel.layer = LayerMask.NameToLayer("TrainGuns");
		barrel.GetComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
		barrel.GetComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		BarrelHealthScript script = barrel.GetComponent<BarrelHealthScript>();
		script.explosionParticle = Make(name + "Explosion", Engine.Find("Prefabs"), typeof(ParticleEmitter));
		script.explosionParticleCos = Make(name + "ExplosionCos", Engine.Find("Prefabs"), typeof(ParticleEmitter));
		return barrel;
	}

	// A tutorial target: a wide collider around the head, tagged for the tutorial's aim check.
	static void Aim(EnemySoldierScript soldier, string tag) {
		GameObject area = Make(tag + "Area", soldier.Head, typeof(BoxCollider), typeof(Sniper3DTutorialEnemyHead));
		area.tag = tag;
		area.GetComponent<BoxCollider>().size = new Vector3(4f, 3f, 0.2f);
		area.GetComponent<Sniper3DTutorialEnemyHead>().Head = soldier.Head.transform;
	}

	/// <summary>
	/// The body box spans from the ground to 2 units up. The head sits at 2.25 with a 0.5 box,
	/// covering 2.0 to 2.5, and the dummy is placed at that same height.
	/// </summary>
	static void Body(EnemyScript enemy) {
		GameObject go = enemy.gameObject;
		go.tag = "enemy";
		go.layer = LayerMask.NameToLayer("enemy");
		go.AddComponent<Rigidbody>().isKinematic = true;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		GameObject head = Make("Head", go);
		head.transform.localPosition = new Vector3(0f, 2.25f, 0f);
		BoxCollider headBox = Make("Character1_Head", head, typeof(BoxCollider)).GetComponent<BoxCollider>();
		headBox.size = new Vector3(0.5f, 0.5f, 0.5f);
		Make("dummy", go, typeof(DummyScript)).transform.localPosition = head.transform.localPosition;
		Make("healthBar", Make("healthBarRoot", go));
		GameObject model = Make("Model", go, typeof(Animator), typeof(SkinnedMeshRenderer));
		enemy.animScript = go.AddComponent<ModelAnimatorScript>();
		enemy._Renderer = model.GetComponent<SkinnedMeshRenderer>();
		enemy.Head = head;
		enemy.MAX_HEALTH = 100f;
		enemy.rotationSpeed = 5f;
		foreach (string state in DEATHS) {
			// Each lambda captures go, so the message reaches this enemy's own object.
			model.GetComponent<Animator>().AddStateEvent(state, 1f, () => go.SendMessage("DeclareDead"));
		}
	}

	/// <summary>
	/// NavMeshAgent is added only when navMesh is true; callers change defaults such as IsBonus and
	/// isSoldier afterwards.
	/// </summary>
	static EnemySoldierScript Soldier(string name, float x, float y, float z, bool navMesh) {
		GameObject go = At(Make(name), x, y, z);
		EnemySoldierScript soldier = go.AddComponent<EnemySoldierScript>();
		Body(soldier);
		if (navMesh) {
			go.AddComponent<NavMeshAgent>();
		}
		soldier.IsBonus = false;
		soldier.isSoldier = true;
		// The head area is the head object itself, and Aim adds the wider tutorial collider as its
		// child.
		soldier.HeadArea = soldier.Head;
		soldier.gunObject = Make("gunObject", go);
		soldier.firePosition = Make("firePosition", go).transform;
		soldier.MuzzleFlash = Make("MuzzleFlash", soldier.gunObject);
		soldier.MuzzleFlash.SetActive(false);
		// Every soldier adds its own BulletTrail template under Prefabs, so several objects share
		// that name.
		soldier.BulletTrail = Make("BulletTrail", Engine.Find("Prefabs"), typeof(TrailRenderer));
		soldier.fireSound = Sound("fireSound", go);
		soldier.stepsSound = Sound("stepsSound", go);
		soldier.randomSoldierSounds = new AudioSource[] { Sound("shout", go) };
		return soldier;
	}
}
