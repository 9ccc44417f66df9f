/*
 * Drives a first-person sniper camera. Drag gestures become smoothed yaw and pitch, a scoped zoom
 * lerps the field of view and adds random sway, and hitscan shots are raycast from bulletCastPoint
 * along the camera's forward axis. Firing state is shared: onDown/onUp set isPressed so Update
 * calls OnTap each frame, canFire is cleared per shot and restored by enableFireWRTRateOfFire, and
 * Constants.Bullet_Fired counts against AirGunCapacity until reloadBullets resets it. A lethal hit
 * when no enemy units remain hands control to killShot, which drives Time.timeScale while a bullet
 * object tweens to the hit point. Slow motion runs as StartSloMo, ConsumeSloMo, StopSloMo,
 * RefillSloMo.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {
	/// <summary>
	/// Seconds disableBloodSplat waits before hiding BloodSplat.
	/// </summary>
	private const float BLOODSPLAT_DISABLE_TIME = 0.2f;

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }

	public bool StartAnimationComplete;
	public AudioSource BulletHitSound;
	public AudioSource SloMoSound;
	public GameObject GunFall;
	public GameObject Character_Hands;
	public Animator SniperAnimator;
	public GameObject CharacterReferences;
	public Animation KillShotCamera;
	public RotationAxes axes;
	public float noZoomSensitivity;
	public float zoomSensitivity;
	public Rigidbody rb;
	/// <summary>
	/// Drag multiplier used by OnDrag; ToggleZoom sets it to noZoomSensitivity and
	/// OnScopeViewActive to zoomSensitivity.
	/// </summary>
	private float currentSensitivity;
	private GameObject Env;
	/// <summary>
	/// Pitch in degrees, positive upward; it is written back negated as the local x Euler angle, so
	/// it is read negated too.
	/// </summary>
	private float rotationY;
	public Bullet bulletPrefab;
	private bool isDown;
	/// <summary>
	/// Cleared by each shot in OnTap and set again by enableFireWRTRateOfFire once rateOfFire
	/// seconds pass; OnEnable and enable/disableFireControl also set it.
	/// </summary>
	public bool canFire;
	private bool HitYes;
	public GameObject Player;
	public Canon Gun;
	private float FIRE_RATE;
	private int mGrenadeLauncherReLoadingTime;
	private int mGrenadeLauncherTotalDelay;
	private FingerGestures.SwipeDirection direction;
	private float rotationX;
	private float tempX;
	private float tempY;
	/// <summary>
	/// Animator that receives FireUP, FireDown, Reload and IsReloaded; it is assigned
	/// SniperAnimator, so both names point at the same animator.
	/// </summary>
	private Animator Left;
	private Animator Right;
	public GameObject[] GunsSection;
	public Animator[] GunsAnimators;
	private RaycastHit hit;
	private RaycastHit hit1;
	private RaycastHit hit2;
	private RaycastHit hit3;
	private RaycastHit hit4;
	public Transform bulletCastPoint;
	public Transform bulletCastPointLeft;
	public Transform bulletCastPointRight;
	public Transform bulletCastPointUp;
	public Transform bulletCastPointDown;
	private float mBulletDamage;
	public GameObject Gun1MuzzleLeft;
	public GameObject Gun1MuzzleRight;
	public GameObject Gun2MuzzleLeft;
	public GameObject Gun2MuzzleRight;
	public GameObject Gun3MuzzleLeft;
	public GameObject Gun3MuzzleRight;
	public GameObject Gun4MuzzleLeft;
	public GameObject Gun4MuzzleRight;
	public GameObject Gun5MuzzleLeft;
	public GameObject Gun5MuzzleRight;
	public GameObject BloodSplat;
	public DragRecognizer drag;
	private Vector3 MuzzleScale;
	private Vector3 MuzzleScale1;
	private Vector3 MuzzleScale2;
	private Vector3 MuzzleScale3;
	private Vector3 MuzzleScale4;
	private Vector3 MuzzleScale5;
	public bool isEnabled;
	private int CurrentGun;
	public bool isMovementDisabled;
	public bool isZoomSlider;
	public AudioSource[] gunSounds;
	private AudioSource cg1Sound;
	private AudioSource cg2Sound;
	public AudioSource shellSound;
	public HudScript hud;
	/// <summary>
	/// Magazine size. A shot is allowed only while it is greater than Constants.Bullet_Fired.
	/// </summary>
	private float AirGunCapacity;
	/// <summary>
	/// Seconds reloadBullets waits; drawNow splits the same time into five steps for the bullet
	/// icons.
	/// </summary>
	private float AirGunReloadtime;
	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;
	/// <summary>
	/// Number of bullet icons drawNow has shown so far; reloadBullets puts it back to 0 when the
	/// reload finishes.
	/// </summary>
	private int Count;
	private float progress;
	/// <summary>
	/// True for the whole reload wait. It blocks a second reload and stops special-gun fire/stop
	/// animations from cutting into the reload animation.
	/// </summary>
	private bool loading;
	public GameObject[] bullets;
	public LevelSwitchHandler LevelSwitcher;
	public GameObject Guns;
	public Texture FrontBlue;
	public Texture SideBlue;
	public Texture FrontGreen;
	public Texture SideGreen;
	public Texture FrontRed;
	public Texture SideRed;
	public Texture FrontViolet;
	public Texture SideViolet;
	public Texture FrontFire;
	public Texture SideFire;
	public GameObject MuzzleFront;
	public GameObject MuzzleSide;
	public GameObject MuzzleSide2;
	/// <summary>
	/// While true, Update calls OnTap every frame, so holding fire gives repeated shots paced only
	/// by canFire.
	/// </summary>
	private bool isPressed;
	public tk2dSprite[] FireButton;
	public GameObject reloadText;
	private Rect box2;
	private GameObject[] gos;
	private AudioSource emptyGunSound;
	public Transform[] firePoints;
	private int firePtIndex;
	private int fireMaterialId;
	/// <summary>
	/// Becomes true only after the short delay in OnScopeViewActive, but ToggleZoom clears it at
	/// once when zooming out.
	/// </summary>
	public bool isZoomed;
	public float minStabilityOffset;
	public bool overrideStability;
	public GameObject CameraParent;
	/// <summary>
	/// True while a ShakeZoom sway tween runs, so Update starts the next sway only after ShakeDone.
	/// </summary>
	private bool isTweening;
	public ScopeZoomScript scopeSlider;
	public DragonsSceneBehaviour dragonsController;
	public GameObject beginScreen;
	public GameObject beginScreenCamera;
	public TextMesh beginScreenObjective;
	public AnimateTweenUsingPositionArray Fire1;
	public AnimateTweenUsingPositionArray Fire2;
	public AnimateTweenUsingPositionArray ZoomButton;
	public TextMesh gunCapacity;
	public TextMesh gunBullets;
	public SpecialGunAnimScript[] SGAnimation;
	public TextMesh d2txt;
	private int totalEnemyCount;
	public Transform shellTransform;
	public GameObject[] MuzzleFlash;
	private GameObject currentMuzzle;
	public GameObject[] fireEffectTransform;
	public GameObject killshotShell;
	public GameObject killshotParticle;
	public GameObject promoPanel;
	public bool MovementTutorialOverride;
	public bool isTutorialStart;
	public TrailRenderer bullet2;
	protected SoundManager _SoundManager1;
	private int GunSelected;
	private bool fDown;
	private Vector3 orignalPosBeforeAnim;
	private bool found;
	/// <summary>
	/// Set when a reload starts while scoped, so reloadBullets re-enters the scope after reloading.
	/// </summary>
	private bool ZoomBack;
	/// <summary>
	/// Target angles that drag input adds to; rotationX/rotationY chase them with LerpAngle in
	/// OnDrag.
	/// </summary>
	private float TargetX;
	private float TargetY;
	private float LastX;
	private float LastY;
	public GameObject killShotBullet;
	public GameObject SniperMan;
	private EnemyScript enemy;
	/// <summary>
	/// Set by killShot; OnTap skips recoil while it is true.
	/// </summary>
	private bool KillshotPlaying;
	public GameObject Killshot2Cam;
	public GameObject[] Killshot2CamPos;
	public GameObject FireBurst;
	public GameObject BulletBehindParticals;
	private float enemyAnimatorPreviousSpeed;
	private DummyScript dummy;
	private BulletSound bulletSound;
	private SoundManager _SoundManager;
	private PoolingSystem poolingSystem;
	private GameObject currentGunSound;
	public float minimumX = -360f;
	public float maximumX = 360f;
	/// <summary>
	/// Pitch limits applied through Constants.ClampAngle in OnDrag.
	/// </summary>
	public float minimumY = -60f;
	public float maximumY = 60f;
	public float smoothing = 3f;
	private bool isTouchOver = true;
	private bool SwitchMuzzle = true;
	private Vector2 pos = new Vector2(20f, 40f);
	private Vector2 size = new Vector2(96f, 96f);
	private float b2width = 80f;
	private float b2height = 40f;
	public float minFOV = 10f;
	public float maxFOV = 45f;
	[Range(0f, 1f)]
	public float zoomLevel = 0.1f;
	public float defaultFOV = 60f;
	[Range(0f, 1f)]
	public float Stability = 0.5f;
	/// <summary>
	/// Upper sway bound. updateGun recomputes it as 5 * (1 - stability / 100), so a gun stability
	/// of 60 gives 2, and it is forced to 0 on the first three levels.
	/// </summary>
	public float maxStabilityOffset = 5f;
	private Vector3 GunPosition = new Vector3(0f, 0f, -0.96f);
	private float rateOfFire = 1f;
	/// <summary>
	/// Multiplies Time.deltaTime in lerps and timers so camera motion keeps pace when timeScale
	/// drops. StartSloMo sets it to 15 against a timeScale of 0.1, which makes scaled steps run at
	/// 1.5 times real time.
	/// </summary>
	private float SloMoScale = 1f;
	/// <summary>
	/// Degrees subtracted from the camera's x Euler angle on a scoped shot; the camera is then
	/// tweened back over recoilTime.
	/// </summary>
	public float recoilThreshold = 0.4f;
	public float recoilTime = 0.2f;
	private float Speed = 2f;
	private bool waiting = true;
	/// <summary>
	/// Clip names for KillShotCamera; killShot plays only the first entry.
	/// </summary>
	private string[] KillShotAnimations = new string[] { "KillshotCamera" };
	private bool ShowReloadText = true;
	/// <summary>
	/// Budget in SloMoScale-weighted seconds that ConsumeSloMo drains; SloMoRefillTime is the
	/// matching budget RefillSloMo fills at normal scale.
	/// </summary>
	private float SloMoTime = 15f;
	private float SloMoRefillTime = 10f;

	/// <summary>
	/// Setup order matters: the sound manager, HUD and bullet pools must exist before any shot, and
	/// updateGun must run before the capacity text is written.
	/// </summary>
	void Start() {
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() || Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
			Constants.Bullet_Fired = 0;
		}
		_SoundManager1 = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		// Selected_Level is compared as Selected_Level - 1, so values below 4 give a sway-free
		// scope.
		if (Constants.Selected_Level - 1 < 3) {
			maxStabilityOffset = 0f;
		}
		Env = GameObject.FindGameObjectWithTag("Env");
		Constants.SNIPER_3D_GAMEPLAY_TUTORIAL = Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial();
		_SoundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		if (_SoundManager) {
			_SoundManager.PlaySound(true);
		}
		GetComponent<CameraFade>().Fade();
		TargetX = rotationX;
		TargetY = rotationY;
		// Seeds the drag state from the camera's editor pose. Pitch is stored negated to match
		// OnDrag's write-back.
		rotationX = transform.localEulerAngles.y;
		rotationY = -transform.localEulerAngles.x;
		if (LMC.currentLevelData != null) {
			totalEnemyCount = Methods.calculateSum(LMC.currentLevelData.enemyCount);
			beginScreenObjective.text = LMC.calculateKp(LMC.currentLevelData) + "";
			d2txt.text = Constants.ResolveTextSize(Constants.Level_Message, 32);
		}
		GunPosition = Guns.transform.localPosition;
		// Rectangle of b2width by b2height centred on the screen.
		box2 = new Rect(Screen.width / 2 - b2width / 2f, Screen.height / 2 - b2height / 2f, b2width, b2height);
		Debug.Log("Gun Selected : " + PreferenceManager.getSelectedGun());
		hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
		StartCoroutine(WarnCivilianAim());
		// Pools for bullets and their explosions are created once here, ahead of any firing.
		ObjectPoolExtensions.CreatePool<Bullet>(bulletPrefab);
		ObjectPoolExtensions.CreatePool<Explosion>(bulletPrefab.explosionPrefab);
		setGunsFiringRate();
		if (GetComponent<Rigidbody>()) {
			GetComponent<Rigidbody>().freezeRotation = true;
		}
		Left = SniperAnimator;
		AirGunCapacity = PreferenceManager.getAirGunCapacity(CurrentGun);
		// Assumes bullets has at least five entries; every reload icon starts hidden.
		for (int i = 0; i < 5; i++) {
			bullets[i].SetActive(false);
		}
		currentSensitivity = noZoomSensitivity;
		updateGun();
		gunCapacity.text = "/" + AirGunCapacity.ToString();
		gunBullets.text = AirGunCapacity.ToString();
		// Hands' local position is saved before the hands object is hidden.
		orignalPosBeforeAnim = Character_Hands.transform.localPosition;
		Character_Hands.SetActive(false);
	}

	private void spawnFireEffect() {
	}

	/// <summary>
	/// minFOV comes from the gun's zoom stat: 60 / zoom, so a zoom of 4 gives 15 degrees; maxFOV is
	/// fixed at 40.
	/// </summary>
	private void CalculateZoomMin(int gun) {
		float baseFOV = 60f;
		float zoom = PreferenceManager.getAirGunZoom(gun);
		minFOV = baseFOV * (1f / zoom);
		maxFOV = 40f;
	}

	/// <summary>
	/// Picks the active gun, either the promoted discounted weapon when a promo is pending and not
	/// yet unlocked, or the stored selection. It then loads that gun's stats and shows only its
	/// model. GunSelected is the zero-based index and CurrentGun the one-based id.
	/// </summary>
	private void updateGun() {
		if (Constants.discountedWeaponInfo != null && Constants.shouldShowPromoWeapon && !Constants.hasPlayedWithPromo && !Constants.getIsGunUnLocked((int)Constants.discountedWeaponInfo.id)) {
			GunSelected = (int)Constants.discountedWeaponInfo.id - 1;
			promoPanel.SetActive(true);
			Constants.DoubleFoldBegin = true;
			FindObjectOfType<HudScript>().ShowMissionDetailDialog(false);
		} else {
			GunSelected = PreferenceManager.getSelectedGun() - 1;
			promoPanel.SetActive(false);
		}
		CurrentGun = GunSelected + 1;
		// The pooled fire sound loads one second later, so currentGunSound is unset until
		// loadGunSound runs.
		Invoke("loadGunSound", 1f);
		AirGunCapacity = PreferenceManager.getAirGunCapacity(GunSelected);
		AirGunReloadtime = 2f;
		fireMaterialId = GunSelected + 1;
		mBulletDamage = PreferenceManager.getAirGunDamage(GunSelected);
		if (!overrideStability) {
			// A gun with stability 100 gives no sway range and one with 0 gives the full 5
			// degrees.
			maxStabilityOffset = 5f * (1f - PreferenceManager.getAirGunStability(GunSelected) / 100f);
		}
		if (Constants.Selected_Level - 1 < 3) {
			maxStabilityOffset = 0f;
		}
		CalculateZoomMin(GunSelected);
		rateOfFire = PreferenceManager.getAirGunRateOfFire(GunSelected);
		// Assumes GunsSection holds 24 entries; every one except the selected index is
		// deactivated.
		for (int i = 0; i < 24; i++) {
			if (i == GunSelected) {
				GunsSection[i].SetActive(true);
				if (!isSpecialGun(i)) {
					Left = SniperAnimator;
				}
			} else {
				GunsSection[i].SetActive(false);
			}
		}
		// A missing muzzle flash entry leaves currentMuzzle as it was, and OnTap checks it for
		// null.
		if (MuzzleFlash[GunSelected] != null) {
			currentMuzzle = MuzzleFlash[GunSelected];
		}
		setGunsFiringRate();
	}

	/// <summary>
	/// Shows the muzzle flash for 0.05 seconds of scaled time.
	/// </summary>
	private IEnumerator animateMuzzle() {
		currentMuzzle.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		currentMuzzle.SetActive(false);
	}

	public void updateGunAndRate() {
	}

	void OnEnable() {
		canFire = true;
		// Subscriptions here are paired with the removals in OnDisable, so re-enabling the
		// component does not double the handlers.
		drag.OnGesture += OnDrag;
		drag.GetComponent<FingerDownDetector>().OnFingerDown += OnFingerDown;
	}

	void OnDisable() {
		drag.OnGesture -= OnDrag;
		if (drag) {
			drag.GetComponent<FingerDownDetector>().OnFingerDown -= OnFingerDown;
		}
	}

	/// <summary>
	/// Re-syncs current and target angles to the live transform when a finger lands. Without it, a
	/// drag after a LookAt or a recoil tween would lerp back toward stale targets.
	/// </summary>
	private void OnFingerDown(FingerDownEvent ev) {
		rotationX = transform.localEulerAngles.y;
		rotationY = -transform.localEulerAngles.x;
		TargetX = rotationX;
		TargetY = rotationY;
	}

	/// <summary>
	/// Picks a sway rotation scaled by sin(Time.time * 0.5) and eases CameraParent to it over 5
	/// seconds. For example Stability 0.5, minStabilityOffset 0 and maxStabilityOffset 2 give a
	/// horizontal factor in 0.5 to 1.5.
	/// </summary>
	private void ShakeZoom() {
		isTweening = true;
		Vector2 sway = new Vector2(Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset + Stability, maxStabilityOffset - Stability),
			Mathf.Sin(Time.time * 0.5f) * Random.Range(minStabilityOffset, maxStabilityOffset));
		LeanTween.rotateLocal(CameraParent, sway, 5f).setOnComplete(ShakeDone).setEase(LeanTweenType.easeInOutCubic);
	}

	private void ShakeDone() {
		isTweening = false;
	}

	void Update() {
		// Space acts as the fire button; fDown makes sure onUp follows only a press this component
		// saw.
		if (Input.GetKeyDown(KeyCode.Space)) {
			onDown();
			fDown = true;
		}
		if (fDown && Input.GetKeyUp(KeyCode.Space)) {
			onUp();
			fDown = false;
		}
		// Target FOV comes from zoomLevel, and the lerp speed includes SloMoScale so zooming stays
		// responsive in slow motion.
		if (isZoomed) {
			GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, (maxFOV - minFOV) * zoomLevel + minFOV, Time.deltaTime * SloMoScale * 2f);
		}
		if (isZoomed && !isTweening) {
			ShakeZoom();
		} else if (!isZoomed && isTweening) {
			LeanTween.cancel(CameraParent);
			isTweening = false;
		}
		// Pausing or disabled movement suppresses firing but not the zoom updates above.
		if (isPressed) {
			if (Methods.isPaused()) {
				return;
			}
			if (isMovementDisabled) {
				return;
			}
			OnTap();
		}
	}

	/// <summary>
	/// Zooming out happens immediately. Zooming in goes through ToggleZoomOld and
	/// OnScopeViewActive, so isZoomed turns true only after a delay.
	/// </summary>
	private void ToggleZoom() {
		bool wasZoomed = isZoomed;
		if (isZoomed) {
			SkinnedMeshRenderer sniperRenderer = SniperAnimator.GetComponentInChildren<SkinnedMeshRenderer>();
			if (sniperRenderer) {
				sniperRenderer.enabled = true;
			}
			currentSensitivity = noZoomSensitivity;
			isZoomed = false;
			GetComponent<Camera>().fieldOfView = defaultFOV;
			hud.aim.SetActive(true);
			hud.zoomScope.SetActive(false);
			if (LMC.g_enemyUnitsRemaining > 0 && SniperAnimator) {
				SniperAnimator.SetBool("Aim", false);
			}
		} else {
			_SoundManager1.Play(SoundManager.SOUND_ENUM.ZOOM_ON);
			if (SniperAnimator) {
				SniperAnimator.SetBool("Aim", true);
			}
			ToggleZoomOld();
		}
		// During the third level's unfinished tutorial a zoom-out is followed at once by a new
		// zoom-in, so the player stays scoped there.
		if (Constants.Selected_Level - 1 == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() && wasZoomed) {
			if (SniperAnimator) {
				SniperAnimator.SetBool("Aim", true);
			}
			ToggleZoomOld();
		}
	}

	private void zoomOut() {
		Character_Hands.gameObject.SetActive(true);
	}

	/// <summary>
	/// Only starts the scope when not already zoomed. It first forces the tutorial button that
	/// matches the current level.
	/// </summary>
	private void ToggleZoomOld() {
		if (!isZoomed) {
			if (!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL) {
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
			}
			if (Constants.Selected_Level - 1 == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomScope();
			}
			if (Constants.Selected_Level - 1 == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
				FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton();
			}
			StartCoroutine("OnScopeViewActive");
		}
	}

	/// <summary>
	/// Delays are divided by SloMoScale: normally 0.1 and 0.3 scaled seconds; in slow motion (scale
	/// 15, timeScale 0.1) the first becomes 0.0067 scaled, about 0.067 real seconds.
	/// </summary>
	private IEnumerator OnScopeViewActive() {
		yield return new WaitForSeconds(0.1f / SloMoScale);
		isZoomed = true;
		yield return new WaitForSeconds(0.3f / SloMoScale);
		Character_Hands.gameObject.SetActive(false);
		currentSensitivity = zoomSensitivity;
		Constants.ZoomPressed = true;
		hud.aim.SetActive(false);
		hud.zoomScope.SetActive(true);
	}

	public void SlowThenStopGuns() {
	}

	/// <summary>
	/// Marks fire as held; Update turns this into OnTap calls.
	/// </summary>
	public void onDown() {
		FireButton[0].SetSprite(17);
		FireButton[1].SetSprite(17);
		isPressed = true;
	}

	/// <summary>
	/// On release, ordinary guns return the animator to the FireUP state and special guns play
	/// their Stop state, unless a reload is running.
	/// </summary>
	public void onUp() {
		if (isSpecialGun(GunSelected)) {
			if (!loading) {
				specialGunAnimationStop(GunSelected);
			}
		} else {
			Left.SetBool("FireUP", true);
			Left.SetBool("FireDown", false);
		}
		FireButton[0].SetSprite(18);
		FireButton[1].SetSprite(18);
		isTouchOver = true;
		isPressed = false;
	}

	/// <summary>
	/// Maps a special gun index to its SGAnimation slot: 8 to 11 become 0 to 3 and 20 to 23 become
	/// 4 to 7. Any other id falls back to slot 0.
	/// </summary>
	private void specialGunAnimationPlay(int id) {
		int index = 0;
		switch (id) {
		case 8: index = 0; break;
		case 9: index = 1; break;
		case 10: index = 2; break;
		case 11: index = 3; break;
		case 20: index = 4; break;
		case 21: index = 5; break;
		case 22: index = 6; break;
		case 23: index = 7; break;
		}
		SGAnimation[index].playAnim(SpecialGunAnimScript.GunState.Fire);
	}

	/// <summary>
	/// Same slot mapping as specialGunAnimationPlay, playing the Stop state.
	/// </summary>
	private void specialGunAnimationStop(int id) {
		int index = 0;
		switch (id) {
		case 8: index = 0; break;
		case 9: index = 1; break;
		case 10: index = 2; break;
		case 11: index = 3; break;
		case 20: index = 4; break;
		case 21: index = 5; break;
		case 22: index = 6; break;
		case 23: index = 7; break;
		}
		SGAnimation[index].playAnim(SpecialGunAnimScript.GunState.Stop);
	}

	/// <summary>
	/// Same slot mapping, playing the Reload state.
	/// </summary>
	private void specialGunAnimationReload(int id) {
		int index = 0;
		switch (id) {
		case 8: index = 0; break;
		case 9: index = 1; break;
		case 10: index = 2; break;
		case 11: index = 3; break;
		case 20: index = 4; break;
		case 21: index = 5; break;
		case 22: index = 6; break;
		case 23: index = 7; break;
		}
		SGAnimation[index].playAnim(SpecialGunAnimScript.GunState.Reload);
	}

	private void setGunsFiringRate() {
		float rate = getAirgunRate(CurrentGun);
		if (rate < 90f) {
			FIRE_RATE = 1f - (float)(rate * 0.01);
		} else {
			FIRE_RATE = 0.1f;
		}
		FIRE_RATE = 0.2f;
	}

	/// <summary>
	/// Splits the cooldown in two halves: the trigger animation is released halfway and firing is
	/// re-enabled at the end. With rateOfFire 1, the animation resets at 0.5 s and the next shot is
	/// allowed at 1 s of scaled time.
	/// </summary>
	private IEnumerator enableFireWRTRateOfFire(float rof) {
		yield return new WaitForSeconds(rof / 2f);
		if (isSpecialGun(GunSelected)) {
			if (!loading) {
				specialGunAnimationStop(GunSelected);
			}
		} else {
			Left.SetBool("FireUP", true);
			Left.SetBool("FireDown", false);
		}
		yield return new WaitForSeconds(rof / 2f);
		canFire = true;
	}

	/// <summary>
	/// Hides all five icons, then after 0.1 s shows one every AirGunReloadtime / 5; with a 2 s
	/// reload that is one every 0.4 s. It continues from Count, which reloadBullets resets only
	/// when it finishes.
	/// </summary>
	private IEnumerator drawNow() {
		for (int i = 0; i < 5; i++) {
			bullets[i].gameObject.SetActive(false);
		}
		yield return new WaitForSeconds(0.1f);
		while (Count < 5) {
			bullets[Count++].gameObject.SetActive(true);
			if (Count == 5) {
				yield break;
			}
			yield return new WaitForSeconds(AirGunReloadtime / 5f);
		}
	}

	/// <summary>
	/// Blinks the reload text every 0.2 s until reloadBullets stops it by name, which is why it is
	/// started by string.
	/// </summary>
	private IEnumerator reloadEffectRoutine() {
		while (true) {
			yield return new WaitForSeconds(0.2f);
			reloadText.SetActive(!reloadText.activeSelf);
		}
	}

	/// <summary>
	/// Sets loading, waits AirGunReloadtime, then clears the shot counter, restores a scope dropped
	/// for the reload and resets the UI text to full capacity.
	/// </summary>
	private IEnumerator reloadBullets() {
		Methods.playSound(shellSound);
		if (ShowReloadText) {
			StartCoroutine("reloadEffectRoutine");
		}
		Left.SetBool("Reload", true);
		ShowReloadText = true;
		loading = true;
		yield return new WaitForSeconds(AirGunReloadtime);
		Constants.Bullet_Fired = 0;
		loading = false;
		Count = 0;
		if (ZoomBack) {
			ZoomBack = false;
			ToggleZoom();
		}
		StopCoroutine("reloadEffectRoutine");
		reloadText.SetActive(false);
		Left.SetBool("Reload", false);
		Left.SetBool("IsReloaded", true);
		gunCapacity.text = "/" + AirGunCapacity.ToString();
		gunBullets.text = AirGunCapacity.ToString();
	}

	/// <summary>
	/// Chooses the reload sound by one-based CurrentGun in blocks of four: 1–4 and 13–16 play the
	/// sniper reload after a second, 5–8 and 17–20 play AutoReload, 9–12 and 21–24 play
	/// SniperReload. Other ids play nothing.
	/// </summary>
	private void playReloadSound() {
		if (CurrentGun >= 1 && CurrentGun <= 4 || CurrentGun >= 13 && CurrentGun <= 16) {
			StartCoroutine("PlayDelayedReloadSound");
			return;
		}
		if (CurrentGun >= 5 && CurrentGun <= 8 || CurrentGun >= 17 && CurrentGun <= 20) {
			Methods.playSound(Constants.getAudioFromContainer("AutoReload"));
			return;
		}
		if (CurrentGun >= 9 && CurrentGun <= 12 || CurrentGun >= 21 && CurrentGun <= 24) {
			Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
		}
	}

	/// <summary>
	/// While the gameplay tutorial is unfinished it hands off to TutorialAim and ends at once.
	/// Otherwise it polls forward every 0.1 s so the HUD shows whether the crosshair is on an enemy
	/// and whether that enemy is a civilian.
	/// </summary>
	private IEnumerator WarnCivilianAim() {
		bool stop = false;
		if (!Constants.SNIPER_3D_GAMEPLAY_TUTORIAL) {
			StartCoroutine(TutorialAim());
			stop = true;
		}
		while (!stop) {
			if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit)) {
				if (hit.collider.gameObject.name.Equals("Character1_Head") || hit.transform.tag.Equals("enemy")) {
					// RaycastHit.transform is the Rigidbody's transform when the collider has one,
					// so a head collider can resolve to the body's EnemyScript.
					EnemyScript aimedEnemy = hit.transform.GetComponent<EnemyScript>();
					if (aimedEnemy.isCivilian) {
						hud.ShowCivilianWarning(true);
					} else {
						hud.ShowCivilianWarning(false);
					}
					hud.HittingEnemy(true);
				} else {
					hud.ShowCivilianWarning(false);
					hud.HittingEnemy(false);
				}
			} else {
				hud.ShowCivilianWarning(false);
				hud.HittingEnemy(false);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// RaycastAll finds the tutorial target even behind other colliders. On the first match the
	/// camera snaps to its head, the zoom button is forced and polling stops.
	/// </summary>
	private IEnumerator TutorialAim() {
		bool stop = false;
		while (!stop) {
			RaycastHit[] hits = Physics.RaycastAll(bulletCastPoint.position, transform.forward);
			foreach (RaycastHit tutorialHit in hits) {
				if (tutorialHit.collider.tag.Equals("TutorialEnemy")) {
					Transform targetTransform = tutorialHit.collider.GetComponent<Sniper3DTutorialEnemyHead>().Head;
					transform.LookAt(targetTransform);
					FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
					stop = true;
					break;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void AimSecondEnemy() {
		StartCoroutine("TutorialAimSecondEnemy");
	}

	/// <summary>
	/// Like TutorialAim, but it acts only after TutorialStarted has set isTutorialStart; it is
	/// started by name from AimSecondEnemy.
	/// </summary>
	private IEnumerator TutorialAimSecondEnemy() {
		bool stop = false;
		while (!stop) {
			RaycastHit[] hits = Physics.RaycastAll(bulletCastPoint.position, transform.forward);
			foreach (RaycastHit tutorialHit in hits) {
				if (tutorialHit.collider.tag.Equals("Tutorial2ndEnemy") && isTutorialStart) {
					FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceFireButton2();
					Transform targetTransform = tutorialHit.collider.GetComponent<Sniper3DTutorialEnemyHead>().Head;
					transform.LookAt(targetTransform);
					stop = true;
					break;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	private IEnumerator PlayDelayedReloadSound() {
		yield return new WaitForSeconds(1f);
		Methods.playSound(Constants.getAudioFromContainer("SniperReload"));
	}

	/// <summary>
	/// Counts a head shot and shows its text. OnTap calls it through a 2 s Invoke when the shot is
	/// on the final enemy.
	/// </summary>
	private void ShowDelayedHeadShotText() {
		Constants.HeadShots++;
		hud.ShowHeadShot();
	}

	/// <summary>
	/// Fires one shot if ammo and cooldown allow, otherwise starts a reload. A shot plays the gun
	/// animation, shell, muzzle and fire effects, then raycasts once for damage, with head hits
	/// counted double.
	/// </summary>
	public void OnTap() {
		if (Character_Hands) {
			Character_Hands.SetActive(true);
		}
		// Capacity 5 with 5 already fired falls through to the reload branch.
		if (AirGunCapacity > Constants.Bullet_Fired) {
			if (canFire) {
				isDown = true;
				canFire = false;
				Constants.IsFirstBulletFired = true;
				if (isSpecialGun(GunSelected)) {
					if (!loading) {
						specialGunAnimationPlay(GunSelected);
					}
				} else {
					if (Left.GetBool("FireUP")) {
						Left.SetBool("FireUP", false);
					}
					Left.SetBool("FireDown", true);
					PoolHandler.Instance.spawnShell(shellTransform.position);
				}
				// The cooldown uses the gun's rateOfFire stat; the shot counter is incremented
				// right after it starts.
				StartCoroutine(enableFireWRTRateOfFire(rateOfFire));
				Constants.Bullet_Fired++;
				if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() || !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
					FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
				}
				if (Constants.Selected_Level - 1 == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
					if (hud.zoomScope.activeSelf) {
						hud.zoomScope.SetActive(false);
					}
					hud.aim.SetActive(true);
					FindObjectOfType<Sniper3DGameplayTutorialManager>().slowMo();
				}
				if (currentMuzzle != null) {
					StartCoroutine(animateMuzzle());
				}
				if (fireEffectTransform[GunSelected] != null) {
					PoolHandler.Instance.spawnFireEffect(fireEffectTransform[GunSelected].transform.position, fireEffectTransform[GunSelected].transform.eulerAngles, GunSelected % 4);
				}
				Methods.playPoolSound(currentGunSound);
				// Remaining rounds shown, for example 5 - 1 = 4.
				gunBullets.text = (AirGunCapacity - Constants.Bullet_Fired).ToString();
				if (Physics.Raycast(bulletCastPoint.position, transform.forward, out hit)) {
					// Recoil only when scoped, outside a kill shot and at normal time scale, so
					// slow-motion shots do not kick.
					if (isZoomed && !KillshotPlaying && Time.timeScale == 1f) {
						float angleX = transform.rotation.eulerAngles.x;
						float angleY = transform.rotation.eulerAngles.y;
						transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x - recoilThreshold, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
						LeanTween.rotate(gameObject, new Vector3(angleX, angleY, transform.rotation.eulerAngles.z), recoilTime).setEase(LeanTweenType.easeOutSine);
					}
					GameObject hitObject = hit.collider.gameObject;
					if (hitObject.tag.Equals("TutorialEnemy") && LMC.g_enemyUnitsRemaining < 2) {
						Invoke("ShowDelayedHeadShotText", 2f);
					}
					bool headShot = false;
					// A hit on Character1_Head or EmptyCollider counts as a head shot while any
					// enemy unit remains, and the damage sent is twice mBulletDamage.
					if ((hitObject.name.Equals("Character1_Head") || hitObject.name.Equals("EmptyCollider")) && LMC.g_enemyUnitsRemaining >= 1) {
						headShot = true;
						if (LMC.g_enemyUnitsRemaining == 1) {
							Invoke("ShowDelayedHeadShotText", 2f);
						} else {
							Constants.HeadShots++;
							hud.ShowHeadShot();
						}
						EnemyScript headEnemy = hit.transform.GetComponent<EnemyScript>();
						if (headEnemy != null && headEnemy.isCivilian) {
							Constants.IsKilledByPlayer = true;
						}
						// When setDamage returns true for a non-civilian soldier, PlayKillShot
						// gets the hit; it acts only once no enemy units remain. When setDamage
						// returns false, soldiers get a blood splat instead.
						if (headEnemy != null && headEnemy.setDamage(mBulletDamage * 2f, bulletCastPoint.position, hit.point, false)) {
							if (headEnemy.isSoldier && !headEnemy.isCivilian) {
								if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {
									FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
								}
								PlayKillShot(hit, headEnemy);
							}
						} else if (headEnemy) {
							animateBloodSplat(hit.point, headEnemy.isSoldier);
						}
					}
					// Assumes any object named barrel carries BarrelHealthScript.
					if (!headShot && hitObject.name.Equals("barrel")) {
						BarrelHealthScript barrel = hit.transform.GetComponent<BarrelHealthScript>();
						barrel.DestroyBarrel();
					}
					// A head hit's enemy is tagged too; like the barrel, the body damage is for the
					// shots that missed the head.
					if (!headShot && hit.transform.tag.Equals("enemy")) {
						EnemyScript hitEnemy = hit.transform.GetComponent<EnemyScript>();
						if (hitEnemy.isCivilian) {
							Constants.IsKilledByPlayer = true;
						}
						if (hitEnemy.setDamage(mBulletDamage, bulletCastPoint.position, hit.point, false)) {
							// Body hits trigger the kill shot only after the third tutorial is
							// done.
							if (hitEnemy.isSoldier && !hitEnemy.isCivilian && Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
								PlayKillShot(hit, hitEnemy);
								if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {
									FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
								}
							}
						} else {
							animateBloodSplat(hit.point, hitEnemy.isSoldier);
						}
					}
				}
			}
		} else if (!loading) {
			StartCoroutine(drawNow());
			StartCoroutine("reloadBullets");
			playReloadSound();
			if (isZoomed) {
				ToggleZoom();
				ZoomBack = true;
			}
			if (isSpecialGun(GunSelected)) {
				specialGunAnimationReload(GunSelected);
			}
		}
	}

	public void showGuns() {
		Guns.SetActive(true);
	}

	/// <summary>
	/// Only soldiers get a pooled splat.
	/// </summary>
	private void animateBloodSplat(Vector3 pos, bool isSoldier) {
		if (isSoldier) {
			PoolHandler.Instance.showSplat(pos);
		}
	}

	private IEnumerator disableBloodSplat() {
		yield return new WaitForSeconds(BLOODSPLAT_DISABLE_TIME);
		BloodSplat.SetActive(false);
	}

	private IEnumerator StopBarrel() {
		yield return new WaitForSeconds(0.5f);
	}

	private IEnumerator SlowBarrel() {
		yield return new WaitForSeconds(0.2f);
	}

	/// <summary>
	/// With the zoom slider active, vertical drag turns the slider within its limits and changes
	/// zoom without moving the camera. Otherwise the drag adds to the target angles and the camera
	/// lerps toward them.
	/// </summary>
	private void OnDrag(DragGesture gesture) {
		if (Methods.isPaused()) {
			return;
		}
		if (isMovementDisabled) {
			return;
		}
		isTouchOver = false;
		if (axes == RotationAxes.MouseXAndY) {
			if (isZoomSlider) {
				tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * scopeSlider.rotTol);
				float sliderZ = scopeSlider.transform.localRotation.eulerAngles.z + tempY;
				sliderZ = Mathf.Clamp(sliderZ, scopeSlider.lowZRot, scopeSlider.topZRot);
				scopeSlider.transform.localRotation = Quaternion.Euler(0f, 0f, sliderZ);
				scopeSlider.UpdateZoomLevel();
				return;
			}
			if (MovementTutorialOverride) {
				return;
			}
			// Slows turning when zoomed: clamp(fov * 2, 45, 60) / 60 with defaultFOV 60 gives 1 at
			// fov 60 and 0.75 at fov 15.
			float fovFactor = Mathf.Clamp(GetComponent<Camera>().fieldOfView * 2f, defaultFOV * 0.75f, defaultFOV) / defaultFOV;
			tempX = gesture.DeltaMove.x * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed * fovFactor;
			tempY = gesture.DeltaMove.y * (Time.deltaTime * SloMoScale * currentSensitivity) * Speed * fovFactor;
			TargetX += tempX;
			TargetY += tempY;
			LastX = tempX;
			LastY = tempY;
			// Each drag event moves only a Time.deltaTime * SloMoScale fraction toward the
			// targets, which smooths the motion. Only pitch is clamped, and yaw stays free.
			rotationX = Mathf.LerpAngle(rotationX, TargetX, Time.deltaTime * SloMoScale);
			rotationY = Mathf.LerpAngle(rotationY, TargetY, Time.deltaTime * SloMoScale);
			rotationY = Constants.ClampAngle(rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0f);
		}
	}

	public void disableFireControl() {
		canFire = false;
	}

	public void enableFireControl() {
		canFire = true;
	}

	/// <summary>
	/// Only ids 1 to 4 have a stored rate; any other id returns -1.
	/// </summary>
	public int getAirgunRate(int id) {
		if (id == 1) {
			return PreferenceManager.getAirGunRate1();
		}
		if (id == 2) {
			return PreferenceManager.getAirGunRate2();
		}
		if (id == 3) {
			return PreferenceManager.getAirGunRate3();
		}
		if (id == 4) {
			return PreferenceManager.getAirGunRate4();
		}
		return -1;
	}

	/// <summary>
	/// Zeroes only the current angles; TargetX and TargetY keep their values.
	/// </summary>
	public void resetRotations() {
		rotationX = rotationY = 0f;
	}

	/// <summary>
	/// Takes a one-based gun id with two sounds per gun, so gun 3 uses entries 4 and 5.
	/// </summary>
	public void setSound(int selectedGun) {
		selectedGun--;
		cg1Sound = gunSounds[selectedGun * 2];
		cg2Sound = gunSounds[selectedGun * 2 + 1];
	}

	/// <summary>
	/// Runs only when no enemy units remain. It drops the scope, hides the enemy's health bar,
	/// restores normal time and the sniper material's alpha, then starts the killShot sequence.
	/// </summary>
	public void PlayKillShot(RaycastHit pos, EnemyScript enemy) {
		if (LMC.g_enemyUnitsRemaining < 1) {
			if (isZoomed) {
				ToggleZoom();
			}
			if (enemy.healthBar) {
				enemy.healthBar.transform.parent.gameObject.SetActive(false);
			}
			// Time and SloMoScale are reset so that killShot starts from normal speed even if slow
			// motion was active, and the drain is stopped so it can't reset them again later.
			StopCoroutine("ConsumeSloMo");
			Time.timeScale = SloMoScale = 1f;
			Material[] materials = SniperMan.GetComponent<SkinnedMeshRenderer>().materials;
			materials[0].color = new Color(1f, 1f, 1f, 1f);
			this.enemy = enemy;
			hud.gameItems.SetActive(false);
			hud.hudItems.SetActive(false);
			StartCoroutine(killShot(pos));
			hud.hudItems.SetActive(false);
		}
	}

	/// <summary>
	/// Cinematic bullet: time nearly stops, the bullet tweens toward the hit in real time, time
	/// speeds up in stages, then the impact plays the death, splat and sound. The sequence ends by
	/// returning timeScale to 1 and dropping the gun.
	/// </summary>
	public IEnumerator killShot(RaycastHit hit) {
		Constants.KillShotActive = true;
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// A far clip plane of 1 limits what the main camera draws while the kill-shot cameras run.
		mainCamera.GetComponent<Camera>().farClipPlane = 1f;
		mainCamera.GetComponent<Camera>().nearClipPlane = 0.3f;
		KillshotPlaying = true;
		isMovementDisabled = true;
		if (Constants.Selected_Level - 1 == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
		}
		// On level index 2 the target stops moving and animates at 0.3 speed until impact, when
		// its animator speed is set back to 1.
		if (Constants.Selected_Level - 1 == 2) {
			enemy.gameObject.GetComponent<NavMeshAgent>().speed = 0f;
			enemyAnimatorPreviousSpeed = enemy.gameObject.GetComponent<ModelAnimatorScript>().getAnimator.speed;
			enemy.gameObject.GetComponent<ModelAnimatorScript>().getAnimator.speed = 0.3f;
			FindObjectOfType<Sniper3DGameplayTutorialManager>().DisableAll();
		}
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().Elimination.gameObject.SetActive(false);
			Constants.EventTutorialString += ":TapFire2";
			Constants.LogGAEvent(Constants.EventTutorialString);
		}
		// Assumes the selected gun section has a Sniper3DCannonEmitPoint child.
		Sniper3DCannonEmitPoint cannonEmission = GunsSection[GunSelected].GetComponentInChildren<Sniper3DCannonEmitPoint>();
		cannonEmission.SetCannonEmitPoint();
		Time.timeScale = 0.005f;
		// Set during the slowed part; cleared again once time returns to 0.5.
		Constants.DontPause = true;
		// Aim point is 0.1 above the hit point.
		Vector3 pos = new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z);
		killShotBullet.SetActive(true);
		KillShotCamera.Play(KillShotAnimations[0]);
		// The Fire Burst child is moved up to the bullet's parent so it stays put while the bullet
		// travels.
		Transform fireBurst = killShotBullet.transform.FindChild("Fire Burst");
		fireBurst.parent = killShotBullet.transform.parent;
		yield return new WaitForSeconds(0.005f);
		// useEstimatedTime keeps the 6 s move on real time, so it still progresses at timeScale
		// 0.01.
		LeanTween.move(killShotBullet, pos, 6f).setOnComplete(killShotAnimFinish).useEstimatedTime = true;
		Time.timeScale = 0.01f;
		Material[] mat = SniperMan.GetComponent<SkinnedMeshRenderer>().materials;
		mat[0].color = new Color(1f, 1f, 1f, 0f);
		// Distance is measured after the first wait. The loop below raises timeScale by deltaTime
		// each frame until the bullet is within a third of that distance.
		float oneThirdDistance = Vector3.Distance(killShotBullet.transform.position, pos) / 3f;
		BloodSplatScript bloodSplat = PoolHandler.Instance.CreateSplat(pos);
		// Parented to the enemy so the splat follows the body.
		bloodSplat.transform.parent = enemy.transform;
		while (Vector3.Distance(killShotBullet.transform.position, pos) > oneThirdDistance) {
			yield return null;
			Time.timeScale += Time.deltaTime;
		}
		yield return new WaitForSeconds(0.2f);
		// Steps of 0.24 per frame then a clamp: from 0.3 it goes 0.54, 0.78, then 0.75.
		while (Time.timeScale < 0.75f) {
			Time.timeScale += 0.24f;
			yield return null;
		}
		Time.timeScale = 0.75f;
		while (Vector3.Distance(killShotBullet.transform.position, pos) > 1f) {
			yield return null;
		}
		killshotParticle.gameObject.SetActive(false);
		Killshot2Cam.GetComponent<Animation>().enabled = false;
		bullet2.enabled = false;
		BulletHitSound.Play();
		Killshot2Cam.GetComponent<Camera>().fieldOfView = 80f;
		// On level index 1 the hostage runs 20 units toward -z over 5 s after the impact.
		if (Constants.Selected_Level - 1 == 1) {
			GameObject hostage = GameObject.FindGameObjectWithTag(Constants.Hostage);
			hostage.GetComponent<ModelAnimatorScript>().playAnim(ANIMSTATES.Infantry.HOSTAGE_RUNNING);
			hostage.transform.eulerAngles = new Vector3(hostage.transform.eulerAngles.x, 180f, hostage.transform.eulerAngles.z);
			LeanTween.move(hostage, new Vector3(hostage.transform.position.x, hostage.transform.position.y, hostage.transform.position.z - 20f), 5f);
		}
		if (Constants.Selected_Level - 1 == 2) {
			enemy.gameObject.GetComponent<ModelAnimatorScript>().getAnimator.speed = 1f;
		}
		enemy.playDeathAnimation();
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			enemy.gameObject.GetComponent<NavMeshAgent>().enabled = false;
		}
		StartCoroutine("followBody");
		bloodSplat.gameObject.SetActive(true);
		bloodSplat.playSplat();
		killshotShell.gameObject.GetComponent<Renderer>().enabled = false;
		BGMusicManager.GetInstance().StopSound(BGMusicManager.Sound.BG_MUSIC2);
		if (SoundManager.GetInstance()) {
			SoundManager.GetInstance().Play(SoundManager.SOUND_ENUM.COMPLETE);
			SoundManager.GetInstance().PlaySound(false);
		}
		yield return new WaitForSeconds(0.2f);
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.1f);
		Time.timeScale = 0.5f;
		Constants.DontPause = false;
		yield return new WaitForSeconds(0.3f);
		// Making the rigidbody non-kinematic lets physics drop the gun.
		if (GunFall != null) {
			rb = GunFall.GetComponent<Rigidbody>();
			rb.isKinematic = false;
		}
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Detaches the DummyScript child one level up, then each frame turns KillShotCamera toward the
	/// dummy's look rotation at the enemy until their Euler angles differ by 2 or less.
	/// </summary>
	private IEnumerator followBody() {
		bulletSound = GetComponentInChildren<BulletSound>();
		bulletSound.enabled = false;
		dummy = GetComponentInChildren<DummyScript>();
		dummy.transform.parent = dummy.transform.parent.parent;
		yield return new WaitForSeconds(1f);
		dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
		while (Vector3.Distance(KillShotCamera.transform.rotation.eulerAngles, dummy.transform.rotation.eulerAngles) > 2f) {
			dummy.transform.LookAt(enemy.GetComponentInChildren<DummyScript>().transform.position);
			KillShotCamera.transform.rotation = Quaternion.Lerp(KillShotCamera.transform.rotation, dummy.transform.rotation, Time.deltaTime * 2f);
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Slides the enemy 5 units along x in the sign of to at 10 units per second, re-parents it
	/// under Env, sinks it 50 units, then deactivates it.
	/// </summary>
	private IEnumerator Fall(EnemyScript enemy, float to) {
		float away = 5f;
		float x = enemy.transform.position.x + away * to;
		float speed = 10f;
		while (to > 0f && enemy.transform.position.x < x || to < 0f && enemy.transform.position.x > x) {
			enemy.transform.position += Vector3.right * speed * to * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		float down = enemy.transform.position.y - 50f;
		enemy.transform.parent = Env.transform;
		while (enemy.transform.position.y > down) {
			enemy.transform.position += Vector3.up * -speed * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		enemy.transform.gameObject.SetActive(false);
	}

	/// <summary>
	/// LeanTween completion callback for the kill-shot bullet move.
	/// </summary>
	private void killShotAnimFinish() {
		waiting = false;
	}

	/// <summary>
	/// Begin-button flow. Levels below 4 wait for StartAnimationComplete, and the first three
	/// levels play a zoom-in, gun-draw, zoom-out intro before OnBeginPressedOld; later levels call
	/// it after 0.1 s.
	/// </summary>
	public IEnumerator OnBeginPressed() {
		_SoundManager.PlayTrainsSound();
		if (Constants.Selected_Level < 4) {
			if (!promoPanel.activeSelf) {
				beginScreen.SetActive(false);
			} else {
				// With the promo panel open, OnBeginPressedOld's DoubleFoldBegin branch closes it
				// and shows the mission dialog instead of starting play.
				Invoke("OnBeginPressedOld", 0.1f);
			}
			while (!StartAnimationComplete) {
				yield return new WaitForEndOfFrame();
			}
		}
		SingeltonBase<GAManager>.Instance.LogDesignEvent("Mission" + (Constants.Selected_Level - 1).ToString() + ":Details:Start");
		if (Constants.Selected_Level - 1 == 0 || Constants.Selected_Level - 1 == 1 || Constants.Selected_Level - 1 == 2) {
			if (!Constants.DoubleFoldBegin) {
				Constants.BeginPressed = true;
				float startingFOV = GetComponent<Camera>().fieldOfView;
				Vector3 LeftEularAngles = gameObject.transform.eulerAngles + new Vector3(0f, 0f, 0f);
				Vector3 RightEularAngles = Vector3.zero;
				if (Constants.Selected_Level == 1) {
					RightEularAngles = gameObject.transform.eulerAngles + new Vector3(-6f, -12f, 0f);
				} else if (Constants.Selected_Level == 2 || Constants.Selected_Level == 3) {
					RightEularAngles = gameObject.transform.eulerAngles + new Vector3(0f, 0f, 0f);
				}
				// Zooms to about 15 degrees while turning toward RightEularAngles; on level 1 that
				// is 6 degrees pitch and 12 degrees yaw away.
				while (GetComponent<Camera>().fieldOfView > 15f) {
					GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 14f, Time.deltaTime * SloMoScale * 2f);
					gameObject.transform.eulerAngles = Vector3.Lerp(gameObject.transform.eulerAngles, RightEularAngles, Time.deltaTime * SloMoScale * 2f);
					yield return new WaitForEndOfFrame();
				}
				if (!SniperAnimator.gameObject.activeSelf) {
					SniperAnimator.gameObject.SetActive(true);
				}
				SniperAnimator.SetTrigger("DrawGunPose");
				yield return new WaitForSeconds(1.5f);
				while (GetComponent<Camera>().fieldOfView < startingFOV) {
					// The lerp aims one degree past startingFOV so the field of view actually
					// reaches it and the loop exits.
					GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, startingFOV + 1f, Time.deltaTime * SloMoScale * 2f);
					gameObject.transform.eulerAngles = Vector3.Lerp(gameObject.transform.eulerAngles, LeftEularAngles, Time.deltaTime * SloMoScale * 2f);
					yield return new WaitForEndOfFrame();
				}
				SniperAnimator.SetTrigger("DrawGun");
				playReloadSound();
				Invoke("OnBeginPressedOld", 3f);
			}
		}
		if (Constants.Selected_Level > 3) {
			Invoke("OnBeginPressedOld", 0.1f);
		}
	}

	/// <summary>
	/// Draw sequence for levels above 3: the sniper model is hidden for 0.3 s, the draw triggers
	/// fire, and the HUD returns 2 s after the draw.
	/// </summary>
	private IEnumerator GunDrawing() {
		Constants.BeginPressed = true;
		SniperMan.SetActive(false);
		CharacterReferences.SetActive(false);
		Character_Hands.SetActive(true);
		SniperAnimator.SetTrigger("DrawGunPose");
		yield return new WaitForSeconds(0.3f);
		CharacterReferences.SetActive(true);
		SniperMan.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		SniperAnimator.SetTrigger("DrawGun");
		playReloadSound();
		yield return new WaitForSeconds(2f);
		hud.aim.SetActive(true);
		hud.hudItems.SetActive(true);
		hud.gameItems.SetActive(true);
		hud.updateHUD();
	}

	/// <summary>
	/// Two-phase: a call while DoubleFoldBegin is set only dismisses the promo and returns, and a
	/// later call starts play. That call forces the tutorial step for the level, enables movement
	/// and shows the HUD for levels below 4.
	/// </summary>
	public void OnBeginPressedOld() {
		if (Constants.DoubleFoldBegin) {
			promoPanel.gameObject.SetActive(false);
			Constants.DoubleFoldBegin = false;
			FindObjectOfType<HudScript>().ShowMissionDetailDialog(true);
			return;
		}
		if (Constants.Selected_Level > 3) {
			StartCoroutine(GunDrawing());
		}
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceDrag();
		}
		if (Constants.Selected_Level - 1 == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			StartCoroutine(EnforceAimAtHeadofEnemy());
			FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
		}
		if (Constants.Selected_Level - 1 == 1 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2()) {
			FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceZoomButton();
		}
		Constants.BeginPressed = false;
		Constants.BeginPressed = true;
		isMovementDisabled = false;
		// The tutorial panel stays visible while any of the store, level 5 or level 3 tutorials is
		// unseen.
		if (!PreferenceManager.getStoreTutorialShown() || !PreferenceManager.getLevel5TutorialShowin() || !PreferenceManager.getLevel3TutorialShowin()) {
			hud.TutorialPanel.SetActive(true);
		} else {
			hud.TutorialPanel.SetActive(false);
		}
		beginScreen.SetActive(false);
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial2() || Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			ZoomButton.MoveToPostion(0, false, 0.2f);
			Fire2.transform.position = new Vector3(314.3205f, Fire2.transform.position.y, Fire2.transform.position.z);
		}
		if (Constants.Selected_Level < 4) {
			hud.hudItems.SetActive(true);
			hud.gameItems.SetActive(true);
			hud.updateHUD();
		}
		Constants.AppendIfContainsAndLog(ref Constants.EventTutorialString, ":Begin", "Welcome");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Begin", ":Play");
		Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":PlayArea", ":Play");
	}

	/// <summary>
	/// One-time snap of the camera onto the first enemy's head, when one is tagged.
	/// </summary>
	private IEnumerator EnforceAimAtHeadofEnemy() {
		GameObject firstEnemy = GameObject.FindGameObjectWithTag(Constants.FirstEnemy);
		if (firstEnemy != null) {
			Transform targetTransform = firstEnemy.GetComponentInChildren<Sniper3DTutorialEnemyHead>().Head;
			transform.LookAt(targetTransform);
		}
		yield return new WaitForEndOfFrame();
	}

	/// <summary>
	/// Takes the zero-based GunSelected index, unlike the one-based CurrentGun used by
	/// playReloadSound.
	/// </summary>
	public bool isSpecialGun(int gunId) {
		return gunId == 8 || gunId == 9 || gunId == 10 || gunId == 11 || gunId == 20 || gunId == 21 || gunId == 22 || gunId == 23;
	}

	/// <summary>
	/// Pool entry name is "Gun" plus the one-based id, for example Gun3.
	/// </summary>
	private void loadGunSound() {
		poolingSystem = PoolingSystem.Instance;
		currentGunSound = poolingSystem.InstantiateAPS("Gun" + CurrentGun);
	}

	public void TutorialStarted(bool tutorialStarted) {
		isTutorialStart = true;
	}

	/// <summary>
	/// Time drops to 0.1 while the sniper animator runs on unscaled time. SloMoScale 15 keeps
	/// camera motion brisk, and the meter drains only once the third tutorial is done.
	/// </summary>
	public void StartSloMo() {
		SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
		Time.timeScale = 0.1f;
		SloMoScale = 15f;
		if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3()) {
			StartCoroutine("ConsumeSloMo");
		}
	}

	/// <summary>
	/// Drains SloMoTime by deltaTime * SloMoScale; at timeScale 0.1 and scale 15 that is 1.5 per
	/// real second, so 15 lasts about 10 real seconds. The pitch rises from 0.3 over the same span,
	/// and the breather bar shrinks with the timer.
	/// </summary>
	private IEnumerator ConsumeSloMo() {
		currentGunSound.GetComponent<AudioSource>().pitch = 0.5f;
		SloMoSound.pitch = 0.3f;
		SloMoSound.Play();
		float timer = SloMoTime;
		while (timer > 0f) {
			SloMoSound.pitch += Time.deltaTime * SloMoScale / 40f;
			timer -= Time.deltaTime * SloMoScale;
			hud.BreatherBar.localScale = new Vector3(Mathf.Clamp(timer / SloMoTime, 0f, 1f), 1f, 1f);
			yield return new WaitForEndOfFrame();
		}
		StopSloMo();
		currentGunSound.GetComponent<AudioSource>().pitch = 1f;
	}

	/// <summary>
	/// Runs after StopSloMo has set SloMoScale back to 1, so the bar refills over SloMoRefillTime
	/// seconds of normal time before the HUD allows slow motion again.
	/// </summary>
	private IEnumerator RefillSloMo() {
		float timer = 0f;
		while (timer < SloMoRefillTime) {
			timer += Time.deltaTime * SloMoScale;
			hud.BreatherBar.localScale = new Vector3(Mathf.Clamp(timer / SloMoRefillTime, 0f, 1f), 1f, 1f);
			yield return new WaitForEndOfFrame();
		}
		hud.AllowSloMo();
	}

	/// <summary>
	/// Stops the drain by name, restores normal time and animator timing, and starts the refill.
	/// </summary>
	public void StopSloMo() {
		StopCoroutine("ConsumeSloMo");
		SniperAnimator.updateMode = AnimatorUpdateMode.Normal;
		Time.timeScale = 1f;
		SloMoScale = 1f;
		StartCoroutine("RefillSloMo");
	}
}
