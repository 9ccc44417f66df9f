/*
 * Handles the player's damage, shield, hit flash and HUD/gun visibility. Colliding RocketScript or
 * ShipRocketScript objects feed setDamage. setDamage deducts from the shared HealthManager,
 * refreshes the health bar, starts the hit-flash coroutine, and at zero health sets
 * LMC.gameplayOver and raises OnGameOver. enableShield scales the shield up and starts two
 * coroutines by name: one spins it, and the other later shrinks it, stops the spin and raises
 * OnShieldDisaled. showGuns turns the HUD, fire control and timer on; hideGuns turns them off,
 * with fire control following one second later.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	private const float DEATH_TWEEN_TIME = 1f;

	private const float SHIELD_OFFSET_TIME = 5f;

	private const float SHIELD_TWEEN_TIME = 2f;

	private const float MAX_HEALTH = 100f;

	public Timer timer;

	private float shieldTime = 5f;

	public HudScript hudScript;

	public bool immortal;

	public GameObject guns;

	public MouseLook controlScript;

	public GameObject shield;

	public GameObject HUDItems;

	public GameObject GameItems;

	public float dirNum;

	public bool isHit;

	public AudioSource completeSound;

	private RocketScript hitBullet;

	private bool isDead;

	/// <summary>
	/// Its sign flips every frame in Update.
	/// </summary>
	private float offsetForShake = -1f;

	public Transform movTransform;

	private Vector3 startLocalPos;

	private NavMeshAgent self;

	private bool isShieldEnabled;

	public tk2dSpriteAnimator BloodSplat;

	public CheckPointGuns[] GunsCheckPoint;

	private float hitTweenTime = 0.1f;

	public tk2dSprite hitSprite;

	/// <summary>
	/// Set while hitEffectRoutine runs, so a second hit during a flash starts no new flash.
	/// </summary>
	private bool isHitSpriteAnimating;

	public Radar radar;

	private SoundManager _SoundManager;

	/// <summary>
	/// Lets the hit sound play at most once per flash. hitEffectRoutine clears it and sets it again
	/// when the flash ends.
	/// </summary>
	private bool PlayPlayerHit = true;

	private Color color;

	public static event Action OnShieldDisaled;

	public static event Action OnGameOver;

	private void Start()
	{
		// Needs an object tagged "SoundManager" in the scene. Otherwise FindGameObjectWithTag
		// returns null and this line throws.
		this._SoundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		this.updateStartingHealth();
		this.self = base.GetComponent<NavMeshAgent>();
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void updateStartingHealth()
	{
		this.hudScript.updateHealthBar();
	}

	public void onMovementComplete()
	{
	}

	private void Update()
	{
		// The offset alternates between +1e-6 and -1e-6 each frame, so the player jitters by a
		// millionth of a unit and returns to its position every two frames.
		this.offsetForShake *= -1f;
		base.transform.Translate(1E-06f * this.offsetForShake, 0f, 0f);
	}

	public void CalculateEnemyDirection(Transform target)
	{
		this.BloodSplat.Play();
		Constants.isGotHit = true;
	}

	/// <summary>
	/// Returns the sign of (fwd × targetDir)·up. For example, fwd (0,0,1), target (1,0,0) and up
	/// (0,1,0) give a cross of (0,1,0) and a result of 1. A target parallel to fwd gives 0.
	/// </summary>
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 cross = Vector3.Cross(fwd, targetDir);
		float side = Vector3.Dot(cross, up);
		if (side > 0f)
		{
			return 1f;
		}
		else if (side < 0f)
		{
			return -1f;
		}
		else
		{
			return 0f;
		}
	}

	private void gameoverFunctionality()
	{
		this.hitSprite.gameObject.SetActive(false);
		this.isDead = true;
		LMC.gameplayOver = true;
		this.guns.SetActive(false);
		if (PlayerScript.OnGameOver != null)
		{
			PlayerScript.OnGameOver();
		}
	}

	private void loadLoadingScene()
	{
		Application.LoadLevel("LoadingScene");
	}

	/// <summary>
	/// RocketScript is checked first. ShipRocketScript is looked up only when there is no
	/// RocketScript. The projectile is recycled after its damage is applied.
	/// </summary>
	private void OnTriggerEnter(Collider collider)
	{
		this.hitBullet = collider.GetComponent<RocketScript>();
		if (this.hitBullet != null)
		{
			this.setDamage(this.hitBullet.getDamage());
			this.hitBullet.Recycle<RocketScript>();
		}
		else
		{
			ShipRocketScript shipRocket = collider.GetComponent<ShipRocketScript>();
			if (shipRocket != null)
			{
				this.setDamage(shipRocket.getDamage());
				shipRocket.Recycle<ShipRocketScript>();
			}
		}
	}

	/// <summary>
	/// Hits are ignored once dead or while the shield is up. An immortal player still loses health
	/// and sees the flash but never reaches game over.
	/// </summary>
	public void setDamage(float pDamage)
	{
		if (!this.isDead)
		{
			if (!this.isShieldEnabled)
			{
				HealthManager.DeductHealth(pDamage);
				this.hudScript.updateHealthBar();
				this.animateHitEffect();
				if (HealthManager.HealthValue <= 0f && !this.immortal)
				{
					this.gameoverFunctionality();
				}
			}
		}
	}

	private void ActivateSoundAfter()
	{
		this.PlayPlayerHit = true;
	}

	public bool isPlayerDead()
	{
		return this.isDead;
	}

	public void moveplayer(Transform moveTransForm, EnemySpawnManager spawn)
	{
	}

	public void directStart(Vector3 pos)
	{
		base.transform.position = pos;
		this.controlScript.showGuns();
		Methods.stopSound(this.completeSound);
		// The tutorial panel opens only while the tutorial-shown preference is false.
		if (PreferenceManager.getGameTutorialShowin())
		{
		}
		else
		{
			Debug.Log("Show tutorial");
			this.hudScript.TutorialPanel.SetActive(true);
		}
		this.HUDItems.SetActive(true);
		this.GameItems.SetActive(true);
		this.radar.enabled = true;
	}

	private void moveToNewPosition()
	{
		this.controlScript.showGuns();
		Methods.stopSound(this.completeSound);
		if (PreferenceManager.getGameTutorialShowin())
		{
		}
		else
		{
			Debug.Log("Show tutorial");
			this.hudScript.TutorialPanel.SetActive(true);
		}
		this.HUDItems.SetActive(true);
		this.GameItems.SetActive(true);
	}

	/// <summary>
	/// For example, ("abcdef", 2) gives "ef". A tail_length of at least the string's length returns
	/// the whole string.
	/// </summary>
	public string GetLast(string source, int tail_length)
	{
		if (tail_length >= source.Length)
		{
			return source;
		}
		else
		{
			return source.Substring(source.Length - tail_length);
		}
	}

	/// <summary>
	/// Substring(head_length) returns the text from that index on, so ("abcdef", 2) gives "cdef". A
	/// head_length of at least the length returns the whole string.
	/// </summary>
	public string GetIst(string source, int head_length)
	{
		if (head_length >= source.Length)
		{
			return source;
		}
		else
		{
			return source.Substring(head_length);
		}
	}

	public void updatePlayerDetails()
	{
		this.updateStartingHealth();
		this.controlScript.updateGunAndRate();
		this.showGuns();
	}

	public void hideGuns()
	{
		this.HUDItems.SetActive(false);
		// dFire runs one second later, so fire control stays enabled for a second after the guns
		// are hidden.
		base.Invoke("dFire", 1f);
		this.guns.SetActive(false);
	}

	private void dFire()
	{
		this.controlScript.disableFireControl();
	}

	public void showGuns()
	{
		this.guns.SetActive(true);
		this.onShowGunComplete();
	}

	public void onShowGunComplete()
	{
		this.hudScript.updateHUD();
		this.hudScript.disableEnableHudCamera();
		this.HUDItems.SetActive(true);
		this.GameItems.SetActive(true);
		this.controlScript.enableFireControl();
		Debug.Log("Gun show complete");
		this.timer.startTime();
	}

	public void enableShield()
	{
		if (!this.isShieldEnabled)
		{
			this.isShieldEnabled = true;
			LeanTween.scale(this.shield, Vector3.one, SHIELD_TWEEN_TIME);
			// Both coroutines start by string name, so disableShield can stop spinShield by name.
			base.StartCoroutine("disableShield");
			base.StartCoroutine("spinShield");
		}
	}

	private IEnumerator spinShield()
	{
		for (;;)
		{
			yield return new WaitForEndOfFrame();
			// Rotates about 10 degrees per second around Y, scaled by frame time.
			this.shield.transform.Rotate(0f, 10f * Time.deltaTime, 0f);
			yield return Methods._sync(this);
		}
	}

	private IEnumerator disableShield()
	{
		// The shield lasts the invisibility level plus 5 seconds; for example, level 3 gives 8
		// seconds before it shrinks over 2 seconds.
		yield return new WaitForSeconds(PreferenceManager.getInvisiabilityLevel() + SHIELD_OFFSET_TIME);
		this.isShieldEnabled = false;
		LeanTween.scale(this.shield, Vector3.zero, SHIELD_TWEEN_TIME);
		base.StopCoroutine("spinShield");
		if (PlayerScript.OnShieldDisaled != null)
		{
			PlayerScript.OnShieldDisaled();
		}
		yield break;
	}

	public void setHealth(float pValue)
	{
	}

	public float getHealth()
	{
		return HealthManager.HealthValue;
	}

	private void animateHitEffect()
	{
		if (!this.isHitSpriteAnimating)
		{
			this.onHitStart();
		}
	}

	private void onHitStart()
	{
		if (!this.isHitSpriteAnimating)
		{
			// Restarting by name keeps only one flash coroutine alive.
			base.StopCoroutine("hitEffectRoutine");
			base.StartCoroutine("hitEffectRoutine");
		}
	}

	private IEnumerator hitEffectRoutine()
	{
		if (this.PlayPlayerHit)
		{
			this._SoundManager.Play(SoundManager.SOUND_ENUM.PLAYER_HIT);
			this.PlayPlayerHit = false;
		}
		this.isHitSpriteAnimating = true;
		this.color = this.hitSprite.color;
		this.color.a = 1f;
		this.hitSprite.color = this.color;
		this.hitSprite.gameObject.SetActive(true);
		// Alpha drops by 0.05 per frame, so a flash starting at 1 fades in about 20 frames. It
		// then stays hidden-pending for hitTweenTime (0.1 s) before the sprite is disabled.
		while (this.hitSprite.color.a > 0f)
		{
			this.color = this.hitSprite.color;
			this.color.a -= 0.05f;
			this.hitSprite.color = this.color;
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(this.hitTweenTime);
		this.hitSprite.gameObject.SetActive(false);
		this.isHitSpriteAnimating = false;
		this.PlayPlayerHit = true;
		yield break;
	}

	public void seeAtEnemy()
	{
	}

	private void onSeeAtEnemyEnd()
	{
		// Called when looking at an enemy ends: resets the control rotations and re-enables
		// movement.
		this.controlScript.resetRotations();
		this.controlScript.isMovementDisabled = false;
	}
}
