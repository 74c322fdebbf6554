/*
 * Base class for the scene tests. Its constructor wipes the engine and the static game state
 * before each test. Its static helpers build enemies, hit zones and bullets, step the engine for a
 * span of time, and capture console output. Parallel test runs are turned off because every test
 * rewrites the same static fields and Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Clear();
		// Each public field of Global gets a fresh instance of its own type, so counters go back
		// to 0 and flags to false.
		foreach (var field in typeof(Global).GetFields()) field.SetValue(null, Activator.CreateInstance(field.FieldType));
		StartAppWrapper.isAdLoaded = false;
	}

	protected static GameObject Make(string name, Vector3 position, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = position;
		return go;
	}

	protected static Status Enemy(Vector3 position)
	{
		var enemy = Make("Enemy", position, "Enemy");
		enemy.AddComponent<Animation>();
		var body = enemy.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.freezeRotation = true;
		return enemy.AddComponent<Status>();
	}

	protected static T Zone<T>(GameObject root, string tag, Vector3 position) where T : AS_BulletHiter, new()
	{
		var zone = Make("Zone", position, tag);
		zone.transform.parent = root.transform;
		zone.AddComponent<Collider>();
		var hiter = zone.AddComponent<T>();
		hiter.RootObject = root;
		hiter.Sounds = new[] { new AudioClip { name = "thud" } };
		return hiter;
	}

	protected static ActionBullet Bullet()
	{
		var bullet = Make("Bullet", new Vector3(0, 0, 0)).AddComponent<ActionBullet>();
		// The flight test builds its own enabled bullet instead, so this one serves only as an
		// argument.
		bullet.enabled = false;
		return bullet;
	}

	protected static void Run(float seconds)
	{
		// Steps until the summed frame lengths reach seconds; with a frame length of 0.25, Run(1)
		// runs four frames.
		for (float t = 0; t < seconds; t += Engine.FrameLength) Engine.Frame();
	}

	protected static string Output(Action action)
	{
		var writer = new StringWriter();
		var console = Console.Out;
		Console.SetOut(writer);
		// The finally restores the real console even when the action throws.
		try { action(); } finally { Console.SetOut(console); }
		return writer.ToString();
	}
}
