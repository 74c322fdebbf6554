// The start: builds in code the scene a Unity scene file would hold, then plays the engine's part:
// frames, one shot from the player's gun, an NGUI click, a physics trigger and the ad calls.
// Optional argument: the camera preset class (default AP_BulletFollowPreset).
using System;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Makes each scene object; parenting only links the transforms here, so the given position
	/// stays the world position.
	/// </summary>
	static GameObject Make(string name, Vector3 position, string tag = "Untagged", GameObject parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		if (parent) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A hit zone is a child of root with a sphere collider of the given radius, one sound named
	/// after the zone, and RootObject set back to root.
	/// </summary>
	static T Zone<T>(string name, string tag, Vector3 position, float radius, GameObject root) where T : AS_BulletHiter, new()
	{
		var zone = Make(name, position, tag, root);
		zone.AddComponent<Collider>().radius = radius;
		var hiter = zone.AddComponent<T>();
		hiter.RootObject = root;
		hiter.Sounds = new[] { new AudioClip { name = name + "-hit" } };
		return hiter;
	}

	static void Run(float seconds)
	{
		// Steps frames of Engine.FrameLength until seconds of real frame time pass, so Run(1) is
		// about 50 frames whatever the time scale.
		for (float t = 0; t < seconds; t += Engine.FrameLength) Engine.Frame();
	}

	static void Main(string[] args)
	{
		string presetName = args.Length > 0 ? args[0] : "AP_BulletFollowPreset";
		var player = Make("Player", new Vector3(0, 1.7f, 0), "Player");
		var cam = Make("Main Camera", new Vector3(0, 2, -1)).AddComponent<AS_ActionCamera>();
		// The preset type is named only at run time, so it is looked up in the Game assembly and
		// AddComponent<T> is bound by reflection; an unknown name gives a null type and the call
		// throws.
		var preset = (AS_ActionPreset)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(Type.GetType(presetName + ", Game")).Invoke(cam.gameObject, null);
		preset.ActionCam = cam;

		var enemy = Make("Enemy", new Vector3(0, 0, 30), "Enemy");
		var body = enemy.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.freezeRotation = true;
		var animation = enemy.AddComponent<Animation>();
		animation.Play("idle");
		var healthBar = Make("HealthBar", new Vector3(0, 2.2f, 30), parent: enemy);
		healthBar.AddComponent<EnergyBar>();
		healthBar.SetActive(false);
		var status = enemy.AddComponent<Status>();
		status.healthBar = healthBar;
		status.hitedAnimations = new[] { new AnimationClip { name = "hit" } };
		status.deadAnimations = new[] { new AnimationClip { name = "die" } };
		status.deadSound = new[] { new AudioClip { name = "scream" } };
		var controller = enemy.AddComponent<EnemyController>();
		controller.healtbar = healthBar;
		controller.AfterFirstshotAnimation = new[] { new AnimationClip { name = "look-around" } };
		var ai = enemy.AddComponent<AI>();
		ai.status = status;
		ai.animator = enemy.AddComponent<Animator>();
		ai.agent = enemy.AddComponent<NavMeshAgent>();
		ai.navController = enemy.AddComponent<NavController>();
		ai.patrolBehavior = enemy.AddComponent<PatrolBehavior>();
		enemy.AddComponent<AttackOnPlayer>().enabled = false;
		enemy.AddComponent<RandomWalk>();
		// The head at y 1.7 is level with the player's position, so the bullet flies straight
		// along +z and the ray meets the head sphere 29.8 units out; the body sphere's centre lies
		// 0.6 below that line, beyond its 0.4 radius.
		var head = Zone<Hit_Body>("Head", "hit_head", new Vector3(0, 1.7f, 30), 0.2f, enemy);
		Zone<Hit_Body>("Body", "hit_body", new Vector3(0, 1.1f, 30), 0.4f, enemy).damageRatio = 0.5f;
		// The wall sphere's centre is 5 units off the line of fire, more than its radius of 2, so
		// the shot never meets it.
		Zone<Hit_Normal>("Wall", "Untagged", new Vector3(5, 1.5f, 40), 2, Make("Wall", new Vector3(5, 1.5f, 40)));

		var gameOn = Make("GameOn", Vector3.up);
		gameOn.AddComponent<MissonObjective>().killsNeeded = 1;
		UnityEngine.Object.Instantiate(gameOn, Vector3.up, Quaternion.identity);
		var killZone = Make("KillZone", Vector3.up);
		killZone.AddComponent<DestroyObject>();
		var item = Make("item3", Vector3.up);
		item.SetActive(false);
		var button = Make("Button", Vector3.up);
		var activate = button.AddComponent<UIButtonActivate>();
		activate.target = item;
		activate.myClick = true;
		var ads = Make("Ads", Vector3.up).AddComponent<StartAppAds>();

		// A second of frames first, so every component's Start has run before the shot.
		Run(1);
		Console.WriteLine($"{presetName}: firing at the head from {player.transform.position}");
		// Made after that second, the bullet's own Start, which counts the shot and calls the
		// preset's Shoot, runs in the first frame of the loop below.
		var bullet = Make("Bullet", player.transform.position);
		bullet.transform.rotation = Quaternion.LookRotation(head.transform.position - player.transform.position);
		bullet.AddComponent<ActionBullet>();
		string last = null;
		int frame = 0;
		// Logs a frame only when the camera's flags or targets change, so each preset stage prints
		// once.
		void Frame()
		{
			Engine.Frame();
			string state = $"InAction={cam.InAction} Follow={cam.Follow} Detected={cam.Detected} HitTarget={cam.HitTarget} following={(cam.ObjectFollowing ? cam.ObjectFollowing.name : "-")} lookAt={(cam.ObjectLookAt ? cam.ObjectLookAt.name : "-")}";
			if (state != last) Console.WriteLine($"frame {frame}: camera {state} at {cam.transform.position}, time scale {Time.timeScale:F2}, bullet {(bullet ? bullet.transform.position : "gone")}");
			last = state;
			frame++;
		}
		while (bullet) Frame();

		var ragdoll = Make("Ragdoll", Vector3.up);
		ragdoll.AddComponent<Rigidbody>();
		ragdoll.AddComponent<AS_RagdollReplace>().LootAtObject = Make("Head", Vector3.up, parent: ragdoll).transform;
		status.CopyTransformsRecurse(enemy.transform, ragdoll);
		Console.WriteLine($"ragdoll head at {ragdoll.transform.Find("Head").position}, velocity {ragdoll.GetComponent<Rigidbody>().velocity}; camera looks at {(cam.ObjectLookAtRoot ? cam.ObjectLookAtRoot.name : "-")}");
		while (cam.InAction) Frame();
		Console.WriteLine($"score {Global.score}, head shots {Global.headShots}, bullets {Global.totalBulletShot}, kills {Global.totalKill}, mission success {Global.isSuccess}, time scale {Time.timeScale}");
		Console.WriteLine($"enemy hp {status.hp}, plays die {animation.IsPlaying("die")}, gravity {body.useGravity}, health bar shown {healthBar.activeSelf}");
		// InAction ends with timeScale back at 1, so these 7 s of frames also pass about 7 s of
		// game time, beyond the 6 s the next line names.
		Run(7);
		Console.WriteLine($"enemy destroyed after 6 s: {!enemy}");

		button.SendMessage("OnClick");
		Console.WriteLine($"clicked: {item.name} active {item.activeSelf}");
		var stray = Make("Stray", Vector3.up, "Enemy");
		killZone.SendMessage("OnTriggerEnter", stray.AddComponent<Collider>());
		// Destroy only queues the object; it goes in the destroy pass at the end of this frame.
		Engine.Frame();
		Console.WriteLine($"trigger: {stray.name} tagged {stray.tag} destroyed {!stray}");

		ads.loadAd();
		Console.WriteLine($"ad loaded {ads.isAdLoaded()}");
		ads.showAd();
		ads.addBanner();
		Console.WriteLine($"ad shown; loaded now {ads.isAdLoaded()}");
	}
}
