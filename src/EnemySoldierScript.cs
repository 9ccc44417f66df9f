/*
 * Drives a soldier enemy on top of EnemyScript. The two spawn entry points reset the fire sound
 * and re-enable the head hit area before handing off to the base spawn. OnStartingFire either runs
 * the soldier to a tagged destination or plays the fire animation, depending on a tutorial
 * preference. playDeathAnimation stops audio, disables the head area, adds to the shared kill
 * bonus and kill count in Constants, and picks a death animation using LMC.g_enemyUnitsRemaining.
 */
using System;
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
	public GameObject gunObject;

	public GameObject BulletTrail;

	private Vector3 baseGunScale;

	public AudioSource fireSound;

	public AudioSource stepsSound;

	public GameObject HeadArea;

	public bool IsBonus = true;

	public void playStepSound()
	{
		Methods.playSound(this.stepsSound);
	}

	/// <summary>
	/// Spawn path without an exit point: passes null as the exit transform to the base onSpawn.
	/// </summary>
	public void onSoldierSpawnSAD(EnemyDO pData)
	{
		this.fireSound.Stop();
		this.HeadArea.SetActive(true);
		base.onSpawn(pData, null);
	}

	/// <summary>
	/// Same reset as onSoldierSpawnSAD, but forwards exitTransform to the base spawn.
	/// </summary>
	public void onSoldierSpawnPAB(EnemyDO pData, Transform exitTransform)
	{
		this.fireSound.Stop();
		this.HeadArea.SetActive(true);
		base.onSpawn(pData, exitTransform);
	}

	public override void OnStartingFire()
	{
		// Until the third gameplay tutorial is done, the soldier runs to the object tagged
		// Constants.RunDestination through its NavMeshAgent instead of firing. This needs
		// animScript set and such a tagged object in the scene.
		if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3())
		{
			if (this.animScript != null)
			{
				this.animScript.playAnim(ANIMSTATES.Infantry.RUNNING);
				base.gameObject.GetComponent<NavMeshAgent>().enabled = true;
				base.gameObject.GetComponent<NavMeshAgent>().SetDestination(GameObject.FindGameObjectWithTag(Constants.RunDestination).transform.position);
			}
		}
		else
		{
			this.stepsSound.Stop();
			// Records the gun's scale at the moment firing starts.
			this.baseGunScale = this.gunObject.transform.localScale;
			if (this.animScript != null)
			{
				this.animScript.playAnim(ANIMSTATES.Infantry.FIRE);
			}
		}
	}

	public override void OnGunFired()
	{
		base.OnGunFired();
		this._SoundManager.Play(SoundManager.SOUND_ENUM.FIRE);
	}

	public override void playDeathAnimation()
	{
		this.fireSound.Stop();
		base.playDeathAnimation();
		this.HeadArea.SetActive(false);
		// Every death adds a random bonus drawn from Methods.getRandomNumber(5, 7), including
		// civilians and bonus soldiers.
		Constants.killBonus += Methods.getRandomNumber(5, 7);
		// IsBonus defaults to true, so only non-civilian soldiers with IsBonus cleared are
		// counted. For example, on Selected_Level 3 with a count that becomes 2, the event is
		// "Mission2:EnemyKilled2".
		if (!this.isCivilian && !this.IsBonus)
		{
			Constants.kill_count_soldier++;
			Constants.LogGAEvent(string.Format("Mission{0}:EnemyKilled{1}", Constants.Selected_Level - 1, Constants.kill_count_soldier));
		}
		if (this.animScript != null)
		{
			this.animScript.getAnimator.applyRootMotion = true;
			// When no enemy units remain, the flying death replaces the random pick.
			if (LMC.g_enemyUnitsRemaining < 1)
			{
				this.animScript.playAnim(ANIMSTATES.Infantry.FLYING_DEATH);
			}
			else if (this.animScript.lastAnim == ANIMSTATES.Infantry.FIRE)
			{
				ANIMSTATES.Infantry[] deaths = new ANIMSTATES.Infantry[]
				{
					ANIMSTATES.Infantry.STANDING_DEATH,
					ANIMSTATES.Infantry.DEATH_LEFT,
					ANIMSTATES.Infantry.DEATH_RIGHT,
					ANIMSTATES.Infantry.DEATH_BACK,
					ANIMSTATES.Infantry.DEATH_FRONT
				};
				// The integer Random.Range excludes its upper bound, so the index runs from 0 to
				// 4.
				this.animScript.playAnim(deaths[UnityEngine.Random.Range(0, deaths.Length)]);
			}
			else
			{
				ANIMSTATES.Infantry[] deaths = new ANIMSTATES.Infantry[]
				{
					ANIMSTATES.Infantry.STANDING_DEATH,
					ANIMSTATES.Infantry.DEATH_LEFT,
					ANIMSTATES.Infantry.DEATH_RIGHT,
					ANIMSTATES.Infantry.DEATH_BACK,
					ANIMSTATES.Infantry.DEATH_FRONT
				};
				this.animScript.playAnim(deaths[UnityEngine.Random.Range(0, deaths.Length)]);
			}
		}
	}

	private void DeclareDead()
	{
		this.IsDead = true;
	}
}
