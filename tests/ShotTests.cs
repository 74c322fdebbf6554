/*
 * Exercises a shot from start to finish: flight under time scale, preset callbacks, damage scaling
 * by hit zone, scoring by hit tag, hit and death animations, cleanup after death, and the ragdoll
 * handover. Results are read from Status fields, Global counters and the recorded callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShotTests : SceneTest
{
	class RecordingPreset : AS_ActionPreset
	{
		public List<string> Calls = new List<string>();
		public Status Enemy;
		/// <summary>
		/// Drops a call equal to the previous one, so a callback repeated every frame is recorded
		/// once; for example, Detected, Detected, Hited is stored as Detected, Hited.
		/// </summary>
		void Add(string call) { if (Calls.Count == 0 || Calls[^1] != call) Calls.Add(call); }
		public override void Shoot(GameObject bullet) { Add("Shoot"); }
		public override void FirstDetected(ActionBullet bullet, AS_BulletHiter target, Vector3 point) { Add("First"); }
		public override void TargetDetected(ActionBullet bullet, AS_BulletHiter target, Vector3 point) { Add("Detected"); }
		/// <summary>
		/// Records hp at the moment of the hit, which shows the damage landed before the callback.
		/// </summary>
		public override void TargetHited(ActionBullet bullet, AS_BulletHiter target, Vector3 point) { Add("Hited at hp " + Enemy.hp); }
	}

	[Fact]
	public void BulletFliesSlowedByTimeScaleAndHitsTheZone()
	{
		var enemy = Enemy(new Vector3(0, 0, 20));
		Zone<Hit_Body>(enemy.gameObject, "hit_body", new Vector3(0, 0, 20)).damageRatio = 0.5f;
		Make("Camera", Vector3.forward).AddComponent<RecordingPreset>().Enemy = enemy;
		var bullet = Make("Bullet", new Vector3(0, 0, 0)).AddComponent<ActionBullet>();
		bullet.Damage = 35;
		bullet.Speed = 100;
		Time.timeScale = 0.5f;
		Engine.Frame();
		// One frame at speed 100 with time scale 0.5 puts the bullet at z = 1.
		Assert.Equal(1, bullet.transform.position.z, 3);
		Assert.Equal((true, 1), (Global.isBulletFired, Global.totalBulletShot));
		Output(() => Run(1));
		// The 35 damage at damageRatio 0.5 is 17.5, which takes the starting 100 hp down to 83.
		Assert.Equal(new[] { "Shoot", "First", "Detected", "Hited at hp 83" }, Object.FindObjectOfType<RecordingPreset>().Calls);
		// The spent bullet is destroyed, and the hit_body tag scores 10.
		Assert.Equal((false, 10), ((bool)bullet.gameObject, Global.score));
	}

	[Fact]
	public void HitZonesPassScaledDamageOrNone()
	{
		var enemy = Enemy(Vector3.forward);
		var body = Zone<Hit_Body>(enemy.gameObject, "hit_body", Vector3.forward);
		body.damageRatio = 0.5f;
		// The tag argument, not the zone's own tag, sets the score: hit_head scores 20 even though
		// the zone is hit_body. The 25 damage, scaled to 12.5, costs 12 hp.
		Assert.Contains("sound thud at (1.0, 2.0, 3.0)", Output(() => body.OnHit(new Vector3(1, 2, 3), "hit_head", 25, Bullet())));
		Assert.Equal((88, 20), (enemy.hp, Global.score));
		var wall = Zone<Hit_Normal>(enemy.gameObject, "Untagged", Vector3.forward);
		// A Hit_Normal zone plays its sound at the raycast point but passes on no damage.
		Assert.Contains("sound thud at (0.0, 0.0, 8.5)", Output(() => wall.OnHit(new RaycastHit { point = new Vector3(0, 0, 8.5f) }, Bullet())));
		Assert.Equal(88, enemy.hp);
	}

	[Fact]
	public void ScoringFollowsTheHitTag()
	{
		foreach (var (tag, score, heads, bodies, lungs) in new[] { ("hit_head", 20, 1, 0, 0), ("hit_body", 10, 0, 1, 0), ("hit_lungs", 10, 0, 0, 1), ("Heli", 0, 0, 0, 0), ("arm", 5, 0, 0, 0) }) {
			// The counters are reset by hand because the constructor resets Global only once per
			// test, not once per case.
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
		// The hit clip plays on layer 13 at speed 0.7, and the hidden health bar appears showing
		// 70 of 100 hp.
		Assert.Equal((true, true, 13, 0.7f), (status.isHited, animation.IsPlaying("flinch"), animation["flinch"].layer, animation["flinch"].speed));
		Assert.Equal((true, 0.7f), (status.healthBar.activeSelf, status.healthBar.GetComponent<EnergyBar>().ValueF));
		Output(() => Run(1.1f));
		// Once the clip ends, the walk that was playing before resumes and the hit flag clears.
		Assert.Equal((true, false), (animation.IsPlaying("walk"), status.isHited));
	}

	[Fact]
	public void DeathCountsOnlyWithDeathCount()
	{
		var gameOn = Make("GameOn", Vector3.forward);
		gameOn.AddComponent<MissonObjective>().killsNeeded = 1;
		Object.Instantiate(gameOn, Vector3.forward, Quaternion.identity);
		var uncounted = Enemy(Vector3.right);
		uncounted.deathCount = false;
		uncounted.deadParticles = new[] { Make("Blood", Vector3.forward) };
		uncounted.ApplyDamage(100, Vector3.forward, "Heli", Vector3.forward);
		// Without deathCount the kill adds nothing and gravity stays off, yet the dead particles
		// still spawn.
		Assert.Equal((0, false, false), (Global.totalKill, Global.isSuccess, uncounted.GetComponent<Rigidbody>().useGravity));
		Assert.True(GameObject.Find("Blood(Clone)"));
		var counted = Enemy(Vector3.forward);
		counted.deadAnimations = new[] { new AnimationClip { name = "die" } };
		counted.ApplyDamage(150, Vector3.forward, "hit_head", Vector3.forward);
		// One counted head kill meets killsNeeded 1 and scores 20.
		Assert.Equal((1, true, 20), (Global.totalKill, Global.isSuccess, Global.score));
		var body = counted.GetComponent<Rigidbody>();
		var animation = counted.GetComponent<Animation>();
		Assert.Equal((true, false, true, 13, 0.7f), (body.useGravity, body.freezeRotation, animation.IsPlaying("die"), animation["die"].layer, animation["die"].speed));
		// At 4.1 seconds the blood is gone while the body remains; two more seconds remove the
		// body.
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
		// An enemy already at 0 hp only gets gravity turned on; its hp, the score and the kill
		// count stay unchanged.
		Assert.Equal((true, 0, 0, 0), (status.GetComponent<Rigidbody>().useGravity, status.hp, Global.score, Global.totalKill));
	}

	[Fact]
	public void RagdollTakesThePoseTheCameraAndTheLastHit()
	{
		var status = Enemy(Vector3.forward);
		var camera = Make("Camera", Vector3.forward).AddComponent<AS_ActionCamera>();
		camera.ObjectLookAt = Zone<Hit_Body>(status.gameObject, "hit_head", new Vector3(0, 2, 5)).gameObject;
		var ragdoll = Make("Ragdoll", Vector3.forward);
		var body = ragdoll.AddComponent<Rigidbody>();
		var head = Zone<Hit_Normal>(ragdoll, "Untagged", Vector3.forward).transform;
		ragdoll.AddComponent<AS_RagdollReplace>().LootAtObject = head;
		status.ApplyDamage(10, new Vector3(0, 0, 7), "hit_head", Vector3.forward);
		// Both zones are named Zone. The ragdoll's zone takes the enemy zone's position, the
		// camera's look target becomes the ragdoll's LootAtObject, and the ragdoll body takes the
		// velocity passed to ApplyDamage.
		status.CopyTransformsRecurse(status.transform, ragdoll);
		Assert.Equal(new Vector3(0, 2, 5), head.position);
		Assert.Same(head.gameObject, camera.ObjectLookAt);
		Assert.Equal(new Vector3(0, 0, 7), body.velocity);
	}
}
