/*
 * Drives enemy AI through Play scripts and EnemyScript's static events. The tests tune accuracy
 * and damage so that shots land without ending the run. Some test messages sent directly, such as
 * StartBehaviour, StartStaticBehaviour and DieAfter. Each test asserts on distances, alive flags,
 * counters and event counts.
 */
using UnityEngine;
using Xunit;

public class EnemyBehaviourTests {
	static float Dist(string a, string b) {
		return Vector3.Distance(Play.Get<Transform>(a).position, Play.Get<Transform>(b).position);
	}

	[Fact]
	public void StandAndDeliverSoldiersStopAtStopDistanceAndFire() {
		Play.Returning();
		Play.Run("level 5", "load gameplay");
		EnemyScript b = Play.Get<EnemyScript>("SoldierB");
		// Full accuracy makes every shot land, and tiny damage keeps the player alive through 25
		// seconds. The health check then expects a value strictly between full and dead.
		b.HitAccuracy = 100;
		b.Damage = 0.1f;
		string o = Play.Run("wait 25");
		Assert.InRange(Dist("SoldierB", "Player"), 19.5f, 20.5f);
		Assert.InRange(Dist("SoldierA", "Player"), 20.5f, 29.5f);
		Assert.InRange(HealthManager.HealthValue, 1f, 99f);
		Assert.Contains("[sound] Fire", o);
		Assert.NotNull(Engine.Find("BulletTrail(Clone)"));
	}

	[Fact]
	public void BeforeTutorial3TheSoldierRunsToRunDestination() {
		Play.Fresh();
		// Marking the first two tutorial steps done leaves only the third pending. This is the
		// case in which the soldier is expected to run toward RunDestination.
		Play.Run("level 3", "pref SNIPER3D_GAMEPLAY_TUTORIAL 1", "pref SNIPER3D_GAMEPLAY_TUTORIAL2 1", "load gameplay");
		Play.Get<EnemyScript>("SlowMoEnemy").HitAccuracy = 100;
		Play.Run("tap BtnBegin", "wait 8", "key space down", "key space up", "wait 3");
		Assert.Equal(new Vector3(50, 0, 60), Play.Get<NavMeshAgent>("SlowMoEnemy").destination);
		Assert.True(Dist("SlowMoEnemy", "RunDestination") < 40f);
	}

	[Fact]
	public void SoldierWaitingForTheFirstBulletFiresAtItsOwnRate() {
		Play.Returning();
		Play.Run("level 1", "load gameplay", "tap BtnBegin", "wait 5");
		Play.Get<EnemyScript>("TutorialEnemy").HitAccuracy = 100;
		Play.Get<EnemyScript>("TutorialEnemy").Damage = 0.01f;
		string shots = Play.Run("key space down", "key space up", "wait 2");
		// Splitting the log on the sound line gives one more piece than there are occurrences. So
		// Length - 1 is the number of shots fired in the 2 seconds.
		Assert.InRange(shots.Split("[sound] Fire").Length - 1, 1, 12);
	}

	[Fact]
	public void PointAtoBSoldiersExitOnceEach() {
		Play.Returning();
		int exits = 0;
		EnemyScript.OnEnemyExit += () => exits++;
		Play.Run("level 4", "load gameplay", "tap BtnBegin", "wait 40");
		Assert.Equal(2, exits);
		Assert.Equal(0, LMC.totalEnemyUnitsInScene);
	}

	[Fact]
	public void StartBehaviourWalksToTheTargetAndKillsIt() {
		Play.Returning();
		int reached = 0;
		EnemyScript.OnStaticTargetReached += () => reached++;
		Play.Run("level 5", "load gameplay", "tap BtnBegin");
		EnemyScript a = Play.Get<EnemyScript>("SoldierA");
		a.target = Engine.Find("Civilian");
		a.targetIsMoving = true;
		// The target is set before the message is sent, so the walk goes to Civilian. It must end
		// within 4 units with the civilian dead and exactly one reached event.
		Play.Run("send SoldierA StartBehaviour", "wait 20");
		Assert.True(Dist("SoldierA", "Civilian") <= 4f);
		Assert.False(Play.Get<EnemyScript>("Civilian").IsAlive);
		Assert.Equal(1, reached);
	}

	[Fact]
	public void StaticBehaviourHitsATargetThatComesCloseAndDieAfterKills() {
		Play.Returning();
		int reached = 0;
		EnemyScript.OnStaticTargetReached += () => reached++;
		// SoldierA is due to die at 1 s, so at 0.8 s it is still alive. After the move and 0.6 s
		// more (1.4 s in all), it must be dead. Civilian, now close, must have been hit, with one
		// reached event.
		Play.Run("level 5", "load gameplay", "send BonusSoldier StartStaticBehaviour", "send SoldierA DieAfter 1", "wait 0.8");
		Assert.True(Play.Get<EnemyScript>("SoldierA").IsAlive);
		Assert.True(Play.Get<EnemyScript>("Civilian").IsAlive);
		Play.Run("move Civilian 6 0 84", "wait 0.6");
		Assert.False(Play.Get<EnemyScript>("SoldierA").IsAlive);
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
		Assert.False(Play.Get<EnemyScript>("Civilian").IsAlive);
		Assert.Equal(1, reached);
	}

	[Fact]
	public void SetDamageCivilianBranchVersusSoldierBranch() {
		Play.Returning();
		Play.Run("level 5", "load gameplay");
		int killed = 0, civilians = 0;
		EnemyScript.OnEnemyKilled += () => killed++;
		EnemyScript.OnCivilianKilled += () => civilians++;
		EnemyScript civ = Play.Get<EnemyScript>("Civilian"), sol = Play.Get<EnemyScript>("SoldierB");
		// setDamage returns false for a civilian even when it kills. It raises only the civilian
		// event and sets CivillianWasCop.
		Assert.False(civ.setDamage(100, Vector3.zero, Vector3.zero));
		Assert.True(!civ.IsAlive && Constants.CivillianWasCop && civilians == 1 && killed == 0);
		Assert.False(sol.setDamage(50, Vector3.zero, Vector3.zero));
		// 50 damage leaves the bar at 0.5, so the soldier starts at 100. The second 50 kills and
		// returns true. A third hit on the dead soldier also returns true but does not count a
		// second kill.
		Assert.Equal(0.5f, sol.healthBar.transform.localScale.x);
		Assert.True(sol.setDamage(50, Vector3.zero, Vector3.zero));
		Assert.True(sol.setDamage(50, Vector3.zero, Vector3.zero));
		Assert.True(!sol.IsAlive && killed == 1 && civilians == 1);
		// Level 5 has two enemy units, so one kill leaves 1.
		Assert.Equal(1, LMC.g_enemyUnitsRemaining);
	}
}
