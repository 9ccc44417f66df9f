/*
 * Drives one enemy or civilian unit through spawning, moving toward a target, shooting at the
 * player, taking damage, dying and leaving the level. onSpawn loads the unit's EnemyDO data and,
 * on its first call, caches the NavMeshAgent, the Player-tagged target and the PlayerScript. It
 * then starts one of four move coroutines, chosen by mission type and by whether an agent exists.
 * The Stand-and-Deliver loops call startFiring once the unit is close enough, and the startFire
 * loop then rolls a hit chance at random intervals to damage the player. setDamage clamps health
 * and updates the bar, and at zero it runs separate civilian and enemy death paths that update
 * counters in LMC and Constants. The events and _Interval are static, so every instance shares
 * them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// Code here checks `this is EnemySoldierScript` in several places to reach that subclass's head
/// area, bonus flag and bullet trail.
/// </summary>
public class EnemyScript : MonoBehaviour
    {
        public bool IsDead { get; set; }

        /// <summary>
        /// Read-only view of isAlive, which Start, onSpawn and setDamage write.
        /// </summary>
        public bool IsAlive
        {
            get { return isAlive; }
        }

        /// <summary>
        /// Passed with MAX_RAND_STOP to the integer Random.Range, whose upper bound is exclusive,
        /// so distanceOffset is a whole number from 1 to 9.
        /// </summary>
        private const int MIN_RAND_STOP = 1;

        private const int MAX_RAND_STOP = 10;

        /// <summary>
        /// In both point-A-to-B loops the unit exits through PABRecycle once it is within this many
        /// units of its target.
        /// </summary>
        private const float EXIT_DISTANCE_OFFSET = 5;

        /// <summary>
        /// Added to myData.stopDistance in SADmoveToTargetNavMesh so agent-driven units stop at
        /// staggered ranges: stopDistance 20 plus offset 7 means the unit stops and fires within 27
        /// units.
        /// </summary>
        private float distanceOffset;

        public bool IsCop;

        /// <summary>
        /// onSpawn overwrites this from the spawn data; setDamage uses it as the clamp ceiling and
        /// updateHealthBar as the ratio denominator.
        /// </summary>
        public float MAX_HEALTH;

        public Canon gun;

        public GameObject healthBar;

        public float rotationSpeed;

        /// <summary>
        /// onSpawn sets this to the Player-tagged object; StartBehaviour and
        /// StaticBehaviourCoRoutine also handle a target that carries its own EnemyScript.
        /// </summary>
        public GameObject target;

        /// <summary>
        /// Only when set does StartBehaviour keep re-pathing every half second after its first
        /// SetDestination.
        /// </summary>
        public bool targetIsMoving;

        private Bullet hitBullet;

        private PlayerScript playerScript;

        /// <summary>
        /// Becomes true only after StartFiringRoutine finishes its wait, so the move loops can call
        /// startFiring on several frames before this flips.
        /// </summary>
        private bool isFiring;

        private bool isAlive;

        /// <summary>
        /// A null agent selects the transform-driven "Simple" move loops instead of the NavMesh
        /// ones.
        /// </summary>
        private NavMeshAgent self;

        private float distance;

        private RaycastHit hit;

        public Transform firePosition;

        public GameObject MuzzleFlash;

        public GameObject fireComponent;

        public GameObject Head;

        /// <summary>
        /// Captured only on the first onSpawn, when self is still null.
        /// </summary>
        private Vector3 MuzzleScale;

        public AudioSource deathSound;

        private HudScript hud;

        /// <summary>
        /// When true, the startFire loop keeps turning toward the player but never rolls a hit.
        /// </summary>
        public bool isRayCastFire;

        private Transform exitTransform;

        public ModelAnimatorScript animScript;

        /// <summary>
        /// On a civilian death, sinks the body 0.9 units over one second.
        /// </summary>
        public bool deathAnimFix;

        public bool isSoldier;

        public AudioSource[] randomSoldierSounds;

        /// <summary>
        /// Seconds that both StartBehaviour and StaticBehaviourCoRoutine wait before acting.
        /// </summary>
        public float behaviourStartDelay;

        public bool isCivilian;

        public SkinnedMeshRenderer _Renderer;

        /// <summary>
        /// Cached in Start; Update plays its idle animation only while this is false.
        /// </summary>
        private bool IsTutorialDone;

        protected SoundManager _SoundManager;

        private Camera playerCam;

        /// <summary>
        /// Set by StartBehaviour; Update's idle check stays off until then.
        /// </summary>
        private bool started;

        /// <summary>
        /// Position from the previous frame, used by Update to measure how far the unit moved in
        /// one frame.
        /// </summary>
        private Vector3 lastPos;

        private float pDistance;

        /// <summary>
        /// Static, so all shooting units overwrite the same value on each startFire pass, and
        /// animateMuzzle caps it at 0.3.
        /// </summary>
        public static float _Interval = 0;

        /// <summary>
        /// These events are static: a subscriber hears the event from every unit, not from one
        /// instance.
        /// </summary>
        public static event Action OnEnemyKilled;

        public static event Action OnEnemyExit;

        public static event Action OnCivilianKilled;

        public static event Action OnStaticTargetReached;


        /// <summary>
        /// Start runs once, on the component's first active frame, and repeats onSpawn's reset of
        /// alive state, collider, health bar and head. It also writes MAX_HEALTH back into
        /// myData.health and finds the sound manager, HUD, player and camera.
        /// </summary>
        void Start()
        {
            
          
            if (Head == null)
            {
                Head = transform.FindChild("Head").gameObject;
                // The soldier subclass gets the same head object as its HeadArea.
                if (this is EnemySoldierScript)
                {
                    ((EnemySoldierScript)this).HeadArea = Head;
                }
            }
            // Clears the per-unit flag so a stale value cannot keep startFire from shooting.
            WaitForAnimation = false;
           
            _SoundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
            IsTutorialDone = Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial();
            isAlive = true;
            isFiring = false;
            healthBar.transform.localScale = Vector3.one;
            gameObject.GetComponent<Collider>().enabled = true;

            if (Head != null)
            {
                Head.SetActive(true);
            }

            hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
            // self is assigned only in onSpawn, so this block runs only if onSpawn was called
            // before Start.
            if (self != null)
            {
                self.enabled = true;
                self.stoppingDistance = 0;
                distanceOffset = Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);
            }

            myData.health = MAX_HEALTH;

            playerScript = FindObjectOfType<PlayerScript>();
            // animateMuzzle aims bullet trails at this camera.
            playerCam = playerScript.GetComponentInChildren<Camera>();


            // This path can start firing without any move loop having called startFiring.
            StartCoroutine(WaitOnBeginButton());
           
        }
        IEnumerator WaitOnBeginButton()
        {
            // Polls every 0.1 s until the begin button sets the flag.
            while (!Constants.BeginPressed) { yield return new WaitForSeconds(0.1f); }

			// Only when the gameplay tutorial is done and the level is not 2 does the unit open
			// fire at once; otherwise firing waits for a move loop.
			if (Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial() && Constants.Selected_Level != 2)
			{
				startFiring();
			
			}
        }

        /// <summary>
        /// Plays the idle animation when the unit barely moved last frame. With deltaTime 0.02,
        /// walkThreshold 10 gives a limit of 0.2 units and runThreshold 20 a limit of 0.4; both
        /// tests must pass, so the smaller limit decides. This happens only while the tutorial is
        /// not done.
        /// </summary>
        void Update()
        {
            if (isAlive && started && shouldAnimateRunAutomatically)
            {
				float currentDistance = Vector3.Distance(transform.position, lastPos);
				if (currentDistance <= runThreshold * Time.deltaTime && currentDistance <= walkThreshold * Time.deltaTime && !IsTutorialDone)
				{
					animScript.playAnim(ANIMSTATES.Infantry.IDLE);
				}
            }

            // Stored every frame, alive or not, so the next frame compares against a fresh
            // position.
            lastPos = transform.position;
        }

        /// <summary>
        /// Requires an enabled agent and a target. It paths to the target once, and if
        /// targetIsMoving it re-checks every 0.5 s. Inside targetDistanceThreshold it stops and
        /// kills a living EnemyScript target after an attack animation, raises
        /// OnStaticTargetReached, then ends.
        /// </summary>
        public IEnumerator StartBehaviour()
        {
            started = true;
            yield return new WaitForSeconds(behaviourStartDelay);
            if (self != null && target != null && self.enabled)
            {
                self.SetDestination(target.transform.position);
                if (targetIsMoving)
                {
                    while (isAlive)
                    {
                        yield return new WaitForSeconds(.5f);
                        // isAlive can change during the half-second wait, so it is checked again
                        // before acting.
                        if (!isAlive)
                            break;

                        if (Vector3.Distance(transform.position, target.transform.position) > targetDistanceThreshold)
                        {
                            self.SetDestination(target.transform.position);
                        }
                        else
                        {
                            self.Stop();
                            EnemyScript en = target.GetComponent<EnemyScript>();
                            if (en != null && en.isAlive)
                            {
                                // Keeps Update from switching to idle while the attack animation
                                // plays.
                                shouldAnimateRunAutomatically = false;
                                ModelAnimatorScript anim = GetComponent<ModelAnimatorScript>();
                                anim.playAnim(ANIMSTATES.Infantry.ATTACK);
                                yield return new WaitForSeconds(.5f);
                                // setDamage clamps health to zero, so 1000 kills any target whose
                                // MAX_HEALTH is 1000 or less.
                                en.setDamage(1000, target.transform.position, Vector3.zero);
                                yield return new WaitForSeconds(.5f);
                                shouldAnimateRunAutomatically = true;
                            }

                            // Raised even when the target has no EnemyScript or is already dead.
                            if (OnStaticTargetReached != null)
                            {
                                OnStaticTargetReached();
                            }

                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Runs the same reach check as StartBehaviour without moving or animating, so something
        /// else must bring the unit within range.
        /// </summary>
        public void StartStaticBehaviour()
        {
            StartCoroutine("StaticBehaviourCoRoutine");
        }

        /// <summary>
        /// Distance in units at which both behaviours count the target as reached.
        /// </summary>
        public float targetDistanceThreshold = 4f;

        private IEnumerator StaticBehaviourCoRoutine()
        {
            yield return new WaitForSeconds(behaviourStartDelay);
            if (target != null)
            {
                while (isAlive)
                {
                    yield return new WaitForSeconds(.5f);
                    if (!isAlive)
                        break;

                    if (Vector3.Distance(transform.position, target.transform.position) <= targetDistanceThreshold)
                    {
                        EnemyScript en = target.GetComponent<EnemyScript>();
                        if (en != null && en.isAlive)
                        {
                            en.setDamage(1000, target.transform.position, Vector3.zero);
                        }

                        if (OnStaticTargetReached != null)
                        {
                            OnStaticTargetReached();
                        }

                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Runs on every spawn. copyValues must come before MAX_HEALTH is read so the bar ratio
        /// starts at 1. The first call caches the agent, target and player script, and later calls
        /// reuse them.
        /// </summary>
        public void onSpawn(EnemyDO pData, Transform exitTransform)
        {
			
            // Counts every spawn, including repeat spawns of the same unit.
            Constants.totalSpawn++;
            myData.copyValues(pData);
            if (self == null)
            {
                self = gameObject.GetComponent<NavMeshAgent>();
                target = GameObject.FindGameObjectWithTag("Player");
                playerScript = target.GetComponent<PlayerScript>();

                if (MuzzleFlash != null)
                {
                    MuzzleScale = MuzzleFlash.transform.localScale;
                }

            }

            MAX_HEALTH = myData.health;
            if (self != null)
            {
                self.speed = myData.moveSpeed;
            }

            isAlive = true;
            isFiring = false;
            healthBar.transform.localScale = Vector3.one;
            gameObject.GetComponent<Collider>().enabled = true;

            if (Head != null)
            {
                Head.SetActive(true);
            }

            hud = GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();

            // With no level data, no move loop starts and the unit only acts through
            // StartBehaviour or the begin-button firing path.
            if (LMC.currentLevelData != null)
            {
                switch (LMC.currentLevelData.missionType)
                {
                    // The agent variant sets an initial destination before its loop; the simple
                    // variant turns to face the target first.
                    case LevelData.MissionType.StandAndDeliver:

                        if (self != null)
                        {
                            self.enabled = true;
                            self.stoppingDistance = 0;
                            distanceOffset = Random.Range(MIN_RAND_STOP, MAX_RAND_STOP);
                            self.SetDestination(target.transform.position);

                            StartCoroutine("SADmoveToTargetNavMesh");
                        }
                        else
                        {
                            transform.LookAt(target.transform);
                            StartCoroutine("SADmoveToTargetSimple");
                        }

                        break;
                    // stoppingDistance 0 lets the agent walk right up to the exit target;
                    // distanceOffset is not used in this mode.
                    case LevelData.MissionType.PointAtoB:
                        if (self != null)
                        {
                            self.enabled = true;
                            self.stoppingDistance = 0;

                            StartCoroutine("PABmoveToTargetNavMesh");
                        }
                        else
                        {
                            StartCoroutine("PABmoveToTargetSimple");
                        }

                        break;
                }
            }

            if (isSoldier)
            {
                int rand = Random.Range(0, 100);
                // Random.Range(0, 100) yields 0 to 99, so values 81 to 99 pass: 19 in 100 spawns
                // play a voice line.
                if (rand > 80)
                {
                    Methods.playSound(randomSoldierSounds[Random.Range(0, randomSoldierSounds.Length)]);
                }
            }
        }

        //Stand And Deliver NavMesh Behaviour
        private IEnumerator SADmoveToTargetNavMesh()
        {
            // Each pass waits for the end of the frame and for Methods._sync. While the player
            // lives, the game is not over and the unit is not firing, it either stops and fires
            // within stopDistance plus distanceOffset or refreshes its destination. Once the
            // player dies or the game ends while firing, it stops firing, stops the agent and
            // stops this coroutine.
            while (true)
            {
                yield return new WaitForEndOfFrame();

                if (target != null)
                {
                    if (!playerScript.isPlayerDead() && !LMC.gameplayOver)
                    {
                        
                        if (!isFiring)
                        {
                            distance = Vector3.Distance(target.transform.position, transform.position);

                            if (distance <= myData.stopDistance + distanceOffset)
                            {
                                if (!isFiring)
                                {
                                    self.Stop();
                                    startFiring();
                                }
                            }
                            else
                            {
                                self.destination = target.transform.position;
                            }
                        }
                    }
                    else
                    {
                        if (isFiring)
                        {
                            stopFiring();
                            if (self != null)
                            {
                                self.Stop();
                            }

                            // Stopping by name works because onSpawn started this coroutine with
                            // its string name.
                            StopCoroutine("SADmoveToTargetNavMesh");
                        }
                    }
                }

                yield return Methods._sync(this);
            }
        }
        /// <summary>
        /// Stored by DieAfter for DieAfterTime to read after its wait.
        /// </summary>
        private int DieAfterSeconds;
        /// <summary>
        /// Both thresholds are units per second; Update multiplies them by deltaTime.
        /// </summary>
        public float walkThreshold = 10f;
        public float runThreshold = 20f;
        /// <summary>
        /// StartBehaviour clears this during its attack so Update's idle check is skipped.
        /// </summary>
        public bool  shouldAnimateRunAutomatically = true;
        /// <summary>
        /// startFire hits when a roll from 0 to 99 is at most this value, so 5 means 6 hits in 100
        /// shots.
        /// </summary>
        public int HitAccuracy = 5;
        /// <summary>
        /// Passed to playerScript.setDamage on every hit.
        /// </summary>
        public float Damage = 1f;

        /// <summary>
        /// Per-instance copy, refilled by copyValues on each spawn.
        /// </summary>
        protected EnemyDO myData = new EnemyDO();
        /// <summary>
        /// Flipped between -1 and 1 on each pass of SADmoveToTargetSimple.
        /// </summary>
        private float offsetForShake = -1;
        public bool disableFireEffect;
        /// <summary>
        /// Degrees added to the unit's yaw after it faces the player in startFire.
        /// </summary>
        public float LookAtOffset = 30;


        /// <summary>
        /// True when the agent is within stoppingDistance of its destination and either still has a
        /// path or has stopped moving.
        /// </summary>
        protected bool pathComplete()
        {
            if( Vector3.Distance(self.destination, self.transform.position) <=  self.stoppingDistance)
            {
                 if( self.hasPath || self.velocity.sqrMagnitude == 0f)
                return true;
             }
            return false;
        }

        /// <summary>
        /// Without an agent, it turns toward the target with a Slerp factor of rotationSpeed ×
        /// deltaTime (5 × 0.02 closes 10% of the remaining angle each frame). It steps forward at
        /// moveSpeed until within stopDistance, with no random offset, then faces the target and
        /// fires.
        /// </summary>
        private IEnumerator SADmoveToTargetSimple()
        {
            while (true)
            {
                yield return new WaitForEndOfFrame();

                offsetForShake *= -1;
                // Translate moves along local x, and the sign alternates each frame, so the unit
                // drifts back and forth by a millionth of a unit.
                transform.Translate(0.000001f * offsetForShake,0,0);

                if (target != null)
                {
                    if (!playerScript.isPlayerDead() && !LMC.gameplayOver)
                    {
                        distance = Vector3.Distance(target.transform.position, transform.position);

                        if (distance > myData.stopDistance)
                        {
                            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
                            transform.position += transform.forward * myData.moveSpeed * Time.deltaTime;
                        }
                        else
                        {
                            if (!isFiring)
                            {
                                transform.LookAt(target.transform.position);

                                startFiring();
                            }
                            
                        }
                    }
                    else
                    {
                        // Stops only when the unit was firing; otherwise the loop keeps running.
                        if (isFiring)
                        {
                            stopFiring();
                            StopCoroutine("SADmoveToTargetSimple");
                        }
                    }
                }

                yield return Methods._sync(this);
            }
        }

        //Point A to B NavMesh Behaviour
        private IEnumerator PABmoveToTargetNavMesh()
        {
            // The loop ends when the player dies, the unit dies or gameplay is over, and then the
            // agent stops. The distance test uses the value measured on the previous pass, because
            // the distance is refreshed only after the check.
            float distance = Vector3.Distance(transform.position, target.transform.position);
            while (!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
            {
                yield return new WaitForEndOfFrame();
                // Reassigned each pass so the agent follows a target that moves.
                self.destination = target.transform.position;

                if (distance <= EXIT_DISTANCE_OFFSET)
                {
                    PABRecycle();
                }

                distance = Vector3.Distance(transform.position, target.transform.position);
                yield return Methods._sync(this);
            }

            self.Stop();
        }

        /// <summary>
        /// Uses the same steering as SADmoveToTargetSimple but never stops to fire; it leaves
        /// through PABRecycle within EXIT_DISTANCE_OFFSET.
        /// </summary>
        private IEnumerator PABmoveToTargetSimple()
        {
            float distance = Vector3.Distance(transform.position, target.transform.position);
            while (!playerScript.isPlayerDead() && isAlive && !LMC.gameplayOver)
            {
                yield return new WaitForEndOfFrame();
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
                transform.position += transform.forward * myData.moveSpeed * Time.deltaTime;

                if (distance <= EXIT_DISTANCE_OFFSET)
                {
                    PABRecycle();
                }

                distance = Vector3.Distance(transform.position, target.transform.position);
                yield return Methods._sync(this);
            }
        }
        /// <summary>
        /// Stops the agent only when it exists and is enabled, because the death paths may already
        /// have disabled it. It clears isFiring and ends the startFire loop by name.
        /// </summary>
        private void stopFiring()
        {
            if (self != null && self.enabled)
            {
                self.Stop();
            }

            isFiring = false;
            StopCoroutine("startFire");
        }

        private void startFiring()
        {
            // The move loops call this every pass until firing starts, so a routine still
            // waiting for the first bullet is replaced rather than joined by another.
            StopCoroutine("StartFiringRoutine");
            StartCoroutine("StartFiringRoutine");
        }

        /// <summary>
        /// On levels 1 to 4 the unit holds fire until the first bullet of the level has been fired.
        /// IsAlive is checked after the wait, so a unit that died meanwhile never starts shooting.
        /// </summary>
        private IEnumerator StartFiringRoutine()
        {
            if (Constants.Selected_Level <= 4)
            {
                while (!Constants.IsFirstBulletFired)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            

            if (IsAlive)
            {
                // The base hook is empty and runs before isFiring is set.
                OnStartingFire();
                isFiring = true;
                StartCoroutine("startFire");

            }
        }

        /// <summary>
        /// Checkpoint colliders are skipped. In point-A-to-B missions, touching a collider named
        /// ExitTrigger exits the unit the same way as the distance check.
        /// </summary>
        void OnTriggerEnter(Collider collider)
        {
            if (collider.GetComponent<EnvCheckPoint>() != null)
            {
                return;//Skip the checkpoints
            }

            if (LMC.currentLevelData.missionType == (LevelData.MissionType.PointAtoB))
            {
                if (collider.name.Equals("ExitTrigger"))
                {
                    PABRecycle();
                }
            }
        }
        void PABRecycle()
        {
            
            //Called when an enemy unit was expected to exit the level and exits without getting killed by the player
            if (OnEnemyExit != null)
            {
                // Subscribers are notified before the scene count drops.
                OnEnemyExit();
            }
            // Every exit lowers the scene count, whether it comes from the exit trigger or from
            // the distance check. The unit then goes back to the pool, which ends its move loop.
            LMC.totalEnemyUnitsInScene--;
            this.Recycle<EnemyScript>();
        }

        //Update Life
        private void updateHealthBar()
        {
            // After setDamage's clamp, health is never negative. Health 30 of 120 sets the bar's x
            // scale to 0.25 and leaves y and z unchanged.
            if (myData.health >= 0)
            {
                float healthRatio = myData.health / MAX_HEALTH;
                Vector3 healthBarScale = healthBar.transform.localScale;
                healthBar.transform.localScale = new Vector3(healthRatio, healthBarScale.y, healthBarScale.z);
            }
        }

        //Show Impact Feedback
        public void showBloodSplat(Vector3 point)
        {
            // Shown only while more than one unit remains. The splat is parented to the Animator's
            // transform so it follows the animated body.
            if (LMC.g_enemyUnitsRemaining > 1)
            {
                BloodSplatScript splat = PoolHandler.Instance.CreateSplat(point);
                splat.transform.parent = transform.GetComponentInChildren<Animator>().transform;
                splat.gameObject.SetActive(true);
                splat.playSplat();
            }
        }
        
        private void HideHealth()
        {
            if (healthBar)
            {
                // Hides the bar's parent; setDamage invokes this one second after an enemy dies.
                healthBar.transform.parent.gameObject.SetActive(false);
            }
        }
        //On To Taking Damage
        public bool setDamage(float damage, Vector3 lookPoint, Vector3 hitPoint, bool go = false)
        {
            // Health 50 hit for 80 drops to -30 and is clamped to 0, so the unit dies. The splat
            // and bar update happen even for an already dead unit. Only the non-civilian path
            // returns true, and it does so even if the unit was already dead.
            myData.health -= damage;
            showBloodSplat(hitPoint);

            myData.health = Mathf.Clamp(myData.health, 0, MAX_HEALTH);
          
            updateHealthBar();
            if (myData.health <= 0)
            {
                if (isCivilian)
                {
                    // A civilian already dead is not killed, nor counted, again.
                    if (!isAlive)
                    {
                        return false;
                    }
                    if (Head != null)
                    {
                        Head.SetActive(false);
                    }
                    isAlive = false;
                    transform.GetComponent<Collider>().enabled = false;
                    stopFiring();
                    stopMovement();
                    if (self != null)
                    {
                        self.enabled = false;
                    }
					
					// A civilian killed from more than 35 units away triggers the HUD
					// distance-shot display.
					float distance = Vector3.Distance(playerScript.gameObject.transform.position, gameObject.transform.position);

					if (distance > 35f)
					{
						hud.ShowDistanceShot();
					}
					
                    if (deathAnimFix)
                    {
                        LeanTween.moveY(this.gameObject, transform.position.y - .9f, 1);
                    }

                    playDeathAnimation();

                    // We Killed a Civilian!! Bad Player...
                    if (OnCivilianKilled != null)
                    {
                        // Set just before the event so subscribers can read whether the victim was
                        // a cop; it is written only when someone is subscribed.
                        Constants.CivillianWasCop = IsCop;

                        OnCivilianKilled();
                    }


                    return false;
                }
                else
                {
                    // An enemy already dead skips all death handling but still reaches the return
                    // of true.
                    if (isAlive)
                    {
                        // Non-bonus soldiers lower the remaining count in either mission type;
                        // bonus soldiers add to BonusCount instead, and a plain EnemyScript
                        // changes neither.
                        if (this is EnemySoldierScript && !((EnemySoldierScript)this).IsBonus)
                        {
                            if (LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
                            {
                                LMC.g_enemyUnitsRemaining--;
                            }
                            else
                            {
                                LMC.g_enemyUnitsRemaining--;
                            }       
                        }

                        else if (this is EnemySoldierScript && ((EnemySoldierScript)this).IsBonus)
                        {
                            Constants.BonusCount++;
                        }

                        // In point-A-to-B missions a kill also lowers the scene count, just as an
                        // exit does in PABRecycle.
                        if (LMC.currentLevelData.missionType == LevelData.MissionType.PointAtoB)
                        {
                            LMC.totalEnemyUnitsInScene--;
                            Debug.Log("Death Recycle : " + LMC.totalEnemyUnitsInScene);
                        }

                        if (Head != null)
                        {
                            Head.SetActive(false);
                        }
                        isAlive = false;
                        transform.GetComponent<Collider>().enabled = false;
                        stopFiring();
                        stopMovement();

                        if (self != null)
                        {
                            self.enabled = false;
                        }

                        Invoke("HideHealth", 1);

                        // Turns and plays the death effect only while at least one unit remains
                        // after the decrement. Only yaw comes from lookPoint, and pitch and roll
                        // are kept: a lookPoint due east gives a yaw of 90 degrees.
                        if (LMC.g_enemyUnitsRemaining >= 1)
                        {	
                            Quaternion currentRotation = transform.rotation;
                            Quaternion lookRotation = Quaternion.LookRotation(lookPoint - transform.position, Vector3.up);

                            transform.rotation = Quaternion.Euler(currentRotation.eulerAngles.x, lookRotation.eulerAngles.y, currentRotation.eulerAngles.z);

                            playDeathAnimation();
                        }

                        if (OnEnemyKilled != null)
                        {
                            OnEnemyKilled();
                            // Will Only Show for Train Game Play
                            TrainSniperJeepMovement moving = transform.GetComponentInParent<TrainSniperJeepMovement>();
                            if (moving != null && !moving.IsCopter)
                            {
                                Collider[] colliders = transform.GetComponentsInChildren<Collider>();
                                foreach (var collider1 in colliders)
                                {
                                    collider1.enabled = false;
                                }
                                StartCoroutine(MoveBack(moving));
                            }
                        }
                    }

                    return true;
                }
            }

            return false;
        }

        
        /// <summary>
        /// Moves the vehicle along world -z at 50 units per second for 10 seconds, about 500 units,
        /// and then deactivates it.
        /// </summary>
        private IEnumerator MoveBack(TrainSniperJeepMovement movingObject)
        {
            float stopWatch = 10;
            float speed = 50;

            while (stopWatch > 0)
            {
                stopWatch -= Time.deltaTime;
                movingObject.transform.position += Vector3.forward * -speed * Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            movingObject.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stops whichever move coroutine onSpawn would have started for the current mission type
        /// and agent presence.
        /// </summary>
        private void stopMovement()
        {
            switch (LMC.currentLevelData.missionType)
            {
                case LevelData.MissionType.StandAndDeliver:

                    if (self != null)
                    {
                        StopCoroutine("SADmoveToTargetNavMesh");
                    }
                    else
                    {
                        StopCoroutine("SADmoveToTargetSimple");
                    }

                    break;
                case LevelData.MissionType.PointAtoB:
                    if (self != null)
                    {
                        StopCoroutine("PABmoveToTargetNavMesh");
                    }
                    else
                    {
                        StopCoroutine("PABmoveToTargetSimple");
                    }

                    break;
            }
        }

        /// <summary>
        /// Waits myData.recycleDelay and then ends without doing anything more.
        /// </summary>
        private IEnumerator recycleSelf()
        {
            yield return new WaitForSeconds(myData.recycleDelay);
        }

        /// <summary>
        /// The base version plays only the DIE sound through the SoundManager; subclasses can
        /// override it.
        /// </summary>
        public virtual void playDeathAnimation()
        {
            _SoundManager.Play(SoundManager.SOUND_ENUM.DIE);
        }

        /// <summary>
        /// Each pass faces the player at the unit's own height so the unit does not pitch, adds
        /// LookAtOffset to the yaw, picks a new shared interval and may roll a hit. The interval
        /// range shrinks with the level: level 2 gives 0.05 to 1.1 s and level 5 gives 0.02 to 0.8
        /// s.
        /// </summary>
        private IEnumerator startFire()
        {
            while (IsAlive && !playerScript.isPlayerDead() && !Constants.IsLevelOver)
            {
                // Update the way the gun is pointing
                Vector3 firePos = firePosition == null ? transform.position : firePosition.position;
                var playerGroundPosition = new Vector3(playerScript.transform.position.x, transform.position.y, playerScript.transform.position.z);
                transform.LookAt(playerGroundPosition);
                // Rebuilds the rotation from local Euler angles with LookAtOffset added to the
                // yaw, for example 30 degrees to the right of facing the player.
                transform.localRotation = Quaternion.Euler(new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + LookAtOffset, transform.localEulerAngles.z));

                _Interval = Random.Range(0.1f / Constants.Selected_Level, 1.3f - Constants.Selected_Level / 10f);

                // Shots count only while the renderer is visible to some camera and neither the
                // global nor the per-unit animation wait is set.
                if (!isRayCastFire && _Renderer.isVisible && !Constants.WaitForAnimation && !WaitForAnimation)
                {
                    int rand = Random.Range(0, 100);
                    if (rand <= HitAccuracy)
                    {
                        OnGunFired();
                        playerScript.setDamage(Damage);
                        playerScript.CalculateEnemyDirection(this.gameObject.transform);
                    }

                }
                // Uses _Interval after OnGunFired may have lowered it to 0.3, so a hit keeps the
                // next shot at most 0.3 s away.
                yield return new WaitForSeconds(_Interval);
            }
        }

        /// <summary>
        /// Called only on a successful hit, so the muzzle effect marks shots that damage the
        /// player.
        /// </summary>
        public virtual void OnGunFired()
        {
            if (!disableFireEffect)
            {
                if (MuzzleFlash != null)
                {
                    animateMuzzle();
                }
            }
        }

        /// <summary>
        /// Empty hook that StartFiringRoutine calls once, just before the firing loop starts.
        /// </summary>
        public virtual void OnStartingFire()
        {
        }

        /// <summary>
        /// Per-unit pause flag: startFire skips its hit rolls while it is true, and Start clears
        /// it.
        /// </summary>
        public bool WaitForAnimation { get; set; }

        /// <summary>
        /// Caps the shared interval and, for soldiers with a trail prefab, fires a trail at the
        /// player camera plus a random 0 to 2 unit offset on each axis. The flash starts at scale
        /// 0.15 and ping-pongs to zero every 0.02 s, and it is hidden after 0.5 s.
        /// </summary>
        private void animateMuzzle()
        {
            if (_Interval > 0.3f)
            {
                _Interval = 0.3f;
            }
            // Only an EnemySoldierScript has a bullet trail.
            if (this is EnemySoldierScript && ((EnemySoldierScript)this).BulletTrail != null)
            {
                var trail = Instantiate(((EnemySoldierScript)this).BulletTrail, MuzzleFlash.transform.position,
                    Quaternion.identity) as GameObject;
                trail.transform.LookAt(playerCam.transform.position + new Vector3(Random.Range(0f, 2f), Random.Range(0f, 2f), Random.Range(0f, 2f)));
                StartCoroutine(moveForward(trail));
            }
            MuzzleFlash.SetActive(true);
            MuzzleFlash.transform.localScale = Vector3.one*0.15f;
            // Cancels any running tween on the flash so ping-pong loops do not pile up.
            LeanTween.cancel(MuzzleFlash);
            LeanTween.scale(MuzzleFlash, Vector3.zero, .02f).setLoopPingPong();
            Invoke("onMuzzleComplete", .5f);
        }

        /// <summary>
        /// Moves the trail 100 units per second along its own forward axis in world space while it
        /// exists; the loop has no exit condition.
        /// </summary>
        private IEnumerator moveForward(GameObject trail)
        {
            float speed = 100;
            while (true)
            {
                if (trail != null)
                {
                    trail.transform.Translate(trail.transform.forward * speed * Time.deltaTime, Space.World);
                }

                yield return new WaitForEndOfFrame();
            }
        }

        private void onMuzzleComplete()
        {
            MuzzleFlash.SetActive(false);
        }

        public GameObject getTarget()
        {
            return target;
        }

        /// <summary>
        /// Stores the delay for DieAfterTime and starts it by name.
        /// </summary>
        public void DieAfter(int DieAfterSeconds)
        {
            this.DieAfterSeconds = DieAfterSeconds;
            StartCoroutine("DieAfterTime");
        }

        IEnumerator DieAfterTime()
        {
            // After the delay, damage equal to MAX_HEALTH brings any health from 0 to MAX_HEALTH
            // down to zero. The clamp keeps health at 0 or above, so the check passes even for a
            // dead unit, and setDamage then handles that case.
            yield return new WaitForSeconds(DieAfterSeconds);
            MouseLook player = FindObjectOfType<MouseLook>();
            if (myData.health >= 0)
            {
                setDamage(MAX_HEALTH, player.transform.position, Vector3.zero);
            }
        }

        /// <summary>
        /// Lets other code raise the shared static event through any instance.
        /// </summary>
        public void OnStaticTargetReachedLocal()
        {
            if (OnStaticTargetReached != null)
            {
                OnStaticTargetReached();
            }
        }
        
    }
