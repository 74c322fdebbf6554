/*
 * Tests each camera preset by calling its stages by hand in the bullet's order, Shoot,
 * FirstDetected, TargetDetected, TargetHited, and asserting the camera's flags, targets, position
 * and Time.timeScale after each. Preset<T> gives every test the same scene: a bullet, a camera at
 * (0, 5, 0), a hit_body zone on an Enemy root at z 10, and the preset on the camera.
 */
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
	AS_ActionCamera camera;
	ActionBullet bullet;
	AS_BulletHiter zone;
	/// <summary>
	/// Impact point handed to every stage, half a unit short of the zone at z 10.
	/// </summary>
	Vector3 point = new Vector3(0, 0, 9.5f);

	T Preset<T>() where T : AS_ActionPreset, new()
	{
		bullet = Bullet();
		camera = Make("Camera", new Vector3(0, 5, 0)).AddComponent<AS_ActionCamera>();
		zone = Zone<Hit_Normal>(Make("Enemy", new Vector3(0, 0, 10)), "hit_body", new Vector3(0, 0, 10));
		var preset = camera.gameObject.AddComponent<T>();
		preset.ActionCam = camera;
		return preset;
	}

	[Fact]
	public void BulletFollowRidesTheBulletThenCutsToTheTarget()
	{
		var preset = Preset<AP_BulletFollowPreset>();
		preset.Shoot(bullet.gameObject);
		Assert.Equal(new Vector3(0, 0, -1), camera.transform.position);
		Assert.Same(bullet.gameObject, camera.ObjectFollowing);
		preset.FirstDetected(bullet, zone, point);
		// No frame runs between these calls, so the values checked are what the stage itself sets;
		// exact tuple equality leaves no room for LateUpdate easing.
		Assert.Equal((true, true, 0.1f, new Vector3(1, 0, -2)), (camera.InAction, camera.Follow, Time.timeScale, camera.transform.position));
		preset.TargetDetected(bullet, zone, point);
		Assert.Equal((0.01f, 1f, new Vector3(1, 0, -1)), (Time.timeScale, camera.Length + camera.LengthOffset, camera.transform.position));
		// The bullet moving to z 4 and a repeated TargetDetected must leave the camera at (1, 0,
		// -1).
		bullet.transform.position = new Vector3(0, 0, 4);
		preset.TargetDetected(bullet, zone, point);
		Assert.Equal(new Vector3(1, 0, -1), camera.transform.position);
		preset.TargetHited(bullet, zone, point);
		Assert.Equal((false, zone.gameObject), (camera.Follow, camera.ObjectLookAt));
		Engine.Frame();
		// One frame of easing must lift timeScale off 0.01 yet keep it under 0.05.
		Assert.InRange(Time.timeScale, 0.011f, 0.05f);
		// A second zone on the same root: TargetHited must switch the follow to whichever zone was
		// struck.
		var other = Zone<Hit_Normal>(zone.RootObject, "hit_head", new Vector3(0, 1, 10));
		preset.TargetHited(bullet, other, point);
		Assert.Same(other.gameObject, camera.ObjectFollowing);
		preset.Shoot(bullet.gameObject);
		Assert.Equal((false, false, 0f), (camera.HitTarget, camera.Detected, camera.LengthOffset));
	}

	[Fact]
	public void FastHitLooksAtTheImpactPointWithoutFollowing()
	{
		var preset = Preset<AP_FastHit>();
		preset.Shoot(bullet.gameObject);
		Assert.False(camera.Follow);
		preset.FirstDetected(bullet, zone, point);
		Engine.Frame();
		Assert.InRange(Time.timeScale, 0.5f, 0.99f);
		preset.TargetDetected(bullet, zone, point);
		Engine.Frame();
		Assert.Equal((null, new Vector3(1, 0, 7.5f)), (camera.ObjectLookAt, camera.transform.position));
		// With ObjectLookAt null, LateUpdate aims at lookAtPosition, so forward must match the
		// unit direction to the point to 3 decimals.
		Assert.Equal(0, (camera.transform.forward - (point - camera.transform.position).normalized).magnitude, 3);
		preset.TargetHited(bullet, zone, point);
		Assert.Equal((true, true, 0.2f, null), (camera.Follow, camera.InAction, Time.timeScale, camera.ObjectFollowing));
	}

	[Fact]
	public void HitSlowTracksTheBulletUpToImpact()
	{
		var preset = Preset<AP_HitSlowPreset>();
		preset.Shoot(bullet.gameObject);
		preset.FirstDetected(bullet, zone, point);
		preset.TargetDetected(bullet, zone, point);
		Assert.Equal((bullet.gameObject, bullet.gameObject, true, 0.08f), (camera.ObjectFollowing, camera.ObjectLookAt, camera.InAction, Time.timeScale));
		preset.TargetHited(bullet, zone, point);
		Assert.Equal((0.1f, null), (Time.timeScale, camera.ObjectLookAt));
	}

	[Fact]
	public void SlowHitFollowsTheTargetAndFacesTheBullet()
	{
		var preset = Preset<AP_SlowHitPreset>();
		preset.Shoot(bullet.gameObject);
		preset.FirstDetected(bullet, zone, point);
		for (int i = 0; i < 30; i++) Engine.Frame();
		Assert.InRange(Time.timeScale, 0.1f, 0.2f);
		preset.TargetDetected(bullet, zone, point);
		Assert.Equal((zone.gameObject, bullet.gameObject, new Vector3(2, 0, 11.5f), 0.08f), (camera.ObjectFollowing, camera.ObjectLookAt, camera.transform.position, Time.timeScale));
		preset.TargetHited(bullet, zone, point);
		Assert.Equal((0.1f, true, null), (Time.timeScale, camera.InAction, camera.ObjectFollowing));
	}

	[Fact]
	public void ActionViewEndsAndTimeReturns()
	{
		Preset<AP_FastHit>().TargetHited(bullet, zone, point);
		// Slowmotion's 5 s outlast the action view, so by 3.1 s it is the end of InAction that
		// restores timeScale to exactly 1.
		camera.Slowmotion(0.2f, 5);
		Run(2.9f);
		Assert.Equal((true, 0.2f), (camera.InAction, Time.timeScale));
		Run(0.2f);
		Assert.Equal((false, false, 1f), (camera.InAction, camera.Follow, Time.timeScale));
	}

	[Fact]
	public void PresetsWithoutCameraDoNothing()
	{
		// Presets made with new have no ActionCam, so each stage returns early and timeScale stays
		// 1.
		foreach (var preset in new AS_ActionPreset[] { new AP_BulletFollowPreset(), new AP_FastHit(), new AP_HitSlowPreset(), new AP_SlowHitPreset() }) {
			preset.Shoot(null);
			preset.FirstDetected(null, null, point);
			preset.TargetDetected(null, null, point);
			preset.TargetHited(null, null, point);
		}
		Assert.Equal(1f, Time.timeScale);
	}
}
