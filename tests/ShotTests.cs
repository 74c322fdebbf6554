using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShotTests : SceneTest
{
	class RecordingPreset : AS_ActionPreset
	{
		public List<string> Calls = new List<string>();
		public Status Enemy;
		void Add(string call) { if (Calls.Count == 0 || Calls[Calls.Count - 1] != call) Calls.Add(call); }
		public override void Shoot(GameObject bullet) { Add("Shoot"); }
		public override void FirstDetected(ActionBullet bullet, AS_BulletHiter target, Vector3 point) { Add("First"); }
		public override void TargetDetected(ActionBullet bullet, AS_BulletHiter target, Vector3 point) { Add("Detected"); }
		public override void TargetHited(ActionBullet bullet, AS_BulletHiter target, Vector3 point) { Add("Hited at hp " + Enemy.hp); }
	}

	[Fact]
	public void BulletFliesSlowedByTimeScaleAndHitsTheZone()
	{
		var enemy = Enemy(new Vector3(0, 0, 20));
		Zone<Hit_Body>(enemy.gameObject, "hit_body", new Vector3(0, 0, 20)).damageRatio = 0.5f;
		var preset = Make("Camera", Vector3.forward).AddComponent<RecordingPreset>();
		preset.Enemy = enemy;
		var bullet = Make("Bullet", new Vector3(0, 0, 0)).AddComponent<ActionBullet>();
		bullet.Damage = 35;
		bullet.Speed = 100;
		Time.timeScale = 0.5f;
		Engine.Frame();
		Assert.Equal(1, bullet.transform.position.z, 3);
		Assert.True(Global.isBulletFired);
		Assert.Equal(1, Global.totalBulletShot);
		string output = Output(() => Run(1));
		Assert.Equal(new[] { "Shoot", "First", "Detected", "Hited at hp 83" }, preset.Calls);
		Assert.Contains("sound thud at (0.0, 0.0, 19.5)", output);
		Assert.False(bullet.gameObject);
	}

	[Fact]
	public void HitZonesPassScaledDamageOrNone()
	{
		var enemy = Enemy(new Vector3(0, 0, 5));
		var body = Zone<Hit_Body>(enemy.gameObject, "hit_body", new Vector3(0, 0, 5));
		body.damageRatio = 0.5f;
		string output = Output(() => body.OnHit(new Vector3(1, 2, 3), "hit_head", 25, Bullet(Vector3.forward)));
		Assert.Equal(88, enemy.hp);
		Assert.Equal(20, Global.score);
		Assert.Contains("sound thud at (1.0, 2.0, 3.0)", output);
		var wall = Zone<Hit_Normal>(enemy.gameObject, "Untagged", new Vector3(0, 0, 9));
		output = Output(() => wall.OnHit(new RaycastHit { point = new Vector3(0, 0, 8.5f), collider = wall.GetComponent<Collider>() }, Bullet(Vector3.forward)));
		Assert.Equal(88, enemy.hp);
		Assert.Contains("sound thud at (0.0, 0.0, 8.5)", output);
	}

	[Fact]
	public void ScoringFollowsTheHitTag()
	{
		var cases = new[] { ("hit_head", 20, 1, 0, 0), ("hit_body", 10, 0, 1, 0), ("hit_lungs", 10, 0, 0, 1), ("Heli", 0, 0, 0, 0), ("arm", 5, 0, 0, 0) };
		foreach (var (tag, score, heads, bodies, lungs) in cases) {
			Global.score = Global.headShots = Global.bodyshot = Global.lungShot = 0;
			Enemy(Vector3.forward).ApplyDamage(10, Vector3.forward, tag, Vector3.forward);
			Assert.Equal((score, heads, bodies, lungs), (Global.score, Global.headShots, Global.bodyshot, Global.lungShot));
		}
		Assert.False(Global.isGameOver);
		Enemy(Vector3.forward).ApplyDamage(10, Vector3.forward, "prisoner", Vector3.forward);
		Assert.True(Global.isGameOver);
	}

	[Fact]
	public void HitPlaysItsClipThenReturnsToTheOneBefore()
	{
		var status = Enemy(Vector3.forward);
		var animation = status.GetComponent<Animation>();
		status.healthBar = Make("Bar", Vector3.forward);
		status.healthBar.AddComponent<EnergyBar>();
		status.healthBar.SetActive(false);
		status.hitedAnimations = new[] { new AnimationClip { name = "flinch" } };
		animation.Play("walk");
		status.ApplyDamage(30, Vector3.forward, "hit_body", Vector3.forward);
		Assert.True(status.isHited);
		Assert.True(animation.IsPlaying("flinch"));
		Assert.Equal((13, 0.7f), (animation["flinch"].layer, animation["flinch"].speed));
		Assert.True(status.healthBar.activeSelf);
		Assert.Equal(0.7f, status.healthBar.GetComponent<EnergyBar>().ValueF, 3);
		Output(() => Run(1.1f));
		Assert.True(animation.IsPlaying("walk"));
		Assert.False(status.isHited);
	}

	[Fact]
	public void DeathCountsOnlyWithDeathCount()
	{
		var gameOn = Make("GameOn", Vector3.forward);
		gameOn.AddComponent<MissonObjective>().killsNeeded = 1;
		Object.Instantiate(gameOn, Vector3.forward, Quaternion.identity);
		var counted = Enemy(Vector3.forward);
		counted.deadAnimations = new[] { new AnimationClip { name = "die" } };
		var uncounted = Enemy(Vector3.right);
		uncounted.deathCount = false;
		uncounted.deadParticles = new[] { Make("Blood", Vector3.forward) };
		uncounted.ApplyDamage(100, Vector3.forward, "Heli", Vector3.forward);
		Assert.Equal((0, false), (Global.totalKill, Global.isSuccess));
		Assert.False(uncounted.GetComponent<Rigidbody>().useGravity);
		Assert.True(GameObject.Find("Blood(Clone)"));
		counted.ApplyDamage(150, Vector3.forward, "hit_head", Vector3.forward);
		Assert.Equal((1, true, 20), (Global.totalKill, Global.isSuccess, Global.score));
		Assert.True(counted.GetComponent<Rigidbody>().useGravity);
		Assert.False(counted.GetComponent<Rigidbody>().freezeRotation);
		var animation = counted.GetComponent<Animation>();
		Assert.True(animation.IsPlaying("die"));
		Assert.Equal((13, 0.7f), (animation["die"].layer, animation["die"].speed));
		Run(4.1f);
		Assert.False(GameObject.Find("Blood(Clone)"));
		Assert.True(counted.gameObject);
		Run(2);
		Assert.False(counted.gameObject);
	}

	[Fact]
	public void HitOnTheDeadOnlyTurnsGravityOn()
	{
		var status = Enemy(Vector3.forward);
		status.hp = 0;
		status.ApplyDamage(50, Vector3.forward, "hit_head", Vector3.forward);
		Assert.True(status.GetComponent<Rigidbody>().useGravity);
		Assert.Equal((0, 0, 0), (status.hp, Global.score, Global.totalKill));
	}

	[Fact]
	public void RagdollTakesThePoseAndTheCameraAndTheLastHit()
	{
		var status = Enemy(new Vector3(0, 0, 5));
		var head = Zone<Hit_Body>(status.gameObject, "hit_head", new Vector3(0, 2, 5)).gameObject;
		var camera = Make("Camera", Vector3.forward).AddComponent<AS_ActionCamera>();
		camera.ObjectLookAt = head;
		var ragdoll = Make("Ragdoll", Vector3.forward);
		var body = ragdoll.AddComponent<Rigidbody>();
		var ragdollHead = Make("Zone", Vector3.forward);
		ragdollHead.transform.parent = ragdoll.transform;
		ragdoll.AddComponent<AS_RagdollReplace>().LootAtObject = ragdollHead.transform;
		status.ApplyDamage(10, new Vector3(0, 0, 7), "hit_head", Vector3.forward);
		status.CopyTransformsRecurse(status.transform, ragdoll);
		Assert.Equal(new Vector3(0, 2, 5), ragdollHead.transform.position);
		Assert.Same(ragdollHead, camera.ObjectLookAt);
		Assert.Equal(new Vector3(0, 0, 7), body.velocity);
	}
}
