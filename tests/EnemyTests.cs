/*
 * Tests the enemy scripts and the button, trigger and ad scripts: each test builds its objects,
 * sets Global fields by hand, steps frames and asserts on flags, animation, printed output or
 * destruction.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>
	/// An enemy at z 10 with an AI wired to its own Status, Animator, NavController and
	/// NavMeshAgent.
	/// </summary>
	AI EnemyWithAI()
	{
		var ai = Enemy(new Vector3(0, 0, 10)).gameObject.AddComponent<AI>();
		ai.status = ai.GetComponent<Status>();
		ai.animator = ai.gameObject.AddComponent<Animator>();
		ai.navController = ai.gameObject.AddComponent<NavController>();
		ai.agent = ai.gameObject.AddComponent<NavMeshAgent>();
		return ai;
	}

	[Fact]
	public void AIStartsWalkingAndRunsOnceAShotIsFired()
	{
		Global.isBulletFired = true;
		var ai = EnemyWithAI();
		Engine.Frame();
		// That frame must clear isBulletFired and leave the animator at speed 0.1 without IsRun;
		// raising the flag again must start the run.
		Assert.False(Global.isBulletFired);
		Assert.Equal(0.1f, ai.animator.speed);
		Assert.False(ai.animator.GetBool("IsRun"));
		Global.isBulletFired = true;
		Engine.Frame();
		Assert.True(ai.animator.GetBool("IsRun"));
	}

	[Fact]
	public void AIFreezesWhilePausedOrOverAndTheDeadNeverRun()
	{
		var ai = EnemyWithAI();
		Engine.Frame();
		// Each of pause, success and game over must disable the Animator, NavController and
		// NavMeshAgent while true and enable them again once false.
		foreach (var set in new System.Action<bool>[] { b => Global.isPause = b, b => Global.isSuccess = b, b => Global.isGameOver = b }) {
			set(true);
			Engine.Frame();
			Assert.Equal((false, false, false), (ai.animator.enabled, ai.navController.enabled, ai.agent.enabled));
			set(false);
			Engine.Frame();
			Assert.Equal((true, true, true), (ai.animator.enabled, ai.navController.enabled, ai.agent.enabled));
		}
		// With no agent and the NavController off by hand, a pause and resume must not turn it
		// back on.
		ai.agent = null;
		ai.navController.enabled = false;
		Global.isPause = true;
		Engine.Frame();
		Global.isPause = false;
		Engine.Frame();
		Assert.False(ai.navController.enabled);
		// At hp 0 a fired shot must not start the run.
		ai.status.hp = 0;
		Global.isBulletFired = true;
		Engine.Frame();
		Assert.False(ai.animator.GetBool("IsRun"));
	}

	[Fact]
	public void EnemyIsStartledByTheFirstShotThenAttacks()
	{
		Make("Player", new Vector3(10, 0, 10), "Player");
		var status = Enemy(new Vector3(0, 0, 10));
		var enemy = status.gameObject;
		var patrol = enemy.AddComponent<PatrolBehavior>();
		var attack = enemy.AddComponent<AttackOnPlayer>();
		attack.enabled = false;
		enemy.AddComponent<RandomWalk>();
		var controller = enemy.AddComponent<EnemyController>();
		controller.healtbar = Make("Bar", new Vector3(0, 2, 10));
		controller.healtbar.SetActive(false);
		controller.AfterFirstshotAnimation = new[] { new AnimationClip { name = "startled" } };
		Run(1);
		Assert.True(enemy.GetComponent<RandomWalk>());
		Assert.True(patrol.enabled);
		// totalBulletShot alone signals the first shot: a second later RandomWalk must be removed,
		// patrol off and the startled clip playing.
		Global.totalBulletShot = 1;
		Run(1);
		Assert.False(enemy.GetComponent<RandomWalk>());
		Assert.False(patrol.enabled);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("startled"));
		Assert.True(enemy.transform.forward.x < -0.3f);
		// Hurt to 80 hp, the enemy must within 2.1 s enable the attack, resume patrol and show its
		// health bar.
		status.hp = 80;
		Run(2.1f);
		Assert.Equal((true, true, true), (attack.enabled, patrol.enabled, controller.healtbar.activeSelf));
	}

	[Fact]
	public void ButtonActivatesItsTargetAndNamesItems()
	{
		var button = Make("Button", Vector3.forward).AddComponent<UIButtonActivate>();
		// Clicking with no target must not throw.
		button.gameObject.SendMessage("OnClick");
		button.target = Make("item4", Vector3.forward);
		button.target.SetActive(false);
		Assert.Equal("", Output(() => button.gameObject.SendMessage("OnClick")));
		Assert.True(button.target.activeSelf);
		// With myClick true and state false, a click must hide the target and print 4 for item4,
		// and nothing once it is renamed shop.
		button.myClick = true;
		button.state = false;
		Assert.Equal("4", Output(() => button.gameObject.SendMessage("OnClick")).Trim());
		Assert.False(button.target.activeSelf);
		button.target.name = "shop";
		Assert.Equal("", Output(() => button.gameObject.SendMessage("OnClick")));
	}

	[Fact]
	public void TriggerDestroysOnlyTheTaggedObject()
	{
		var trigger = Make("Trigger", Vector3.forward).AddComponent<DestroyObject>();
		var enemy = Make("Enemy", Vector3.forward, "Enemy").AddComponent<Collider>();
		var rock = Make("Rock", Vector3.forward, "Rock").AddComponent<Collider>();
		trigger.gameObject.SendMessage("OnTriggerEnter", enemy);
		trigger.gameObject.SendMessage("OnTriggerEnter", rock);
		// Only the Enemy-tagged collider's object is destroyed; the frame is needed because
		// Destroy waits for its end.
		Engine.Frame();
		Assert.False(enemy.gameObject);
		Assert.True(rock.gameObject);
	}

	[Fact]
	public void AdLoadsThenShowsOnce()
	{
		var ads = Make("Ads", Vector3.forward).AddComponent<StartAppAds>();
		Assert.False(ads.isAdLoaded());
		ads.loadAd();
		Assert.True(ads.isAdLoaded());
		ads.showAd();
		ads.addBanner();
		Assert.False(ads.isAdLoaded());
	}
}
