/*
 * Makes the action camera ride along with a bullet from firing to impact, then switches it to the
 * struck target. Each callback sets which object the camera follows and looks at, and places it
 * relative to the bullet's axes. It also triggers the bullet and slow-motion effects, then hands
 * on to the base preset.
 */
using UnityEngine;

public class AP_BulletFollowPreset : AS_ActionPreset {

	public override void Shoot (GameObject bullet)
	{
		// With no camera assigned, the method returns before the base call, so base Shoot is
		// skipped too; every callback in these presets does the same.
		if(!ActionCam)return;
		ActionCam.InAction = false;
		ActionCam.ObjectLookAt = bullet;
		ActionCam.ObjectFollowing = bullet;
		ActionCam.SetPosition(bullet.transform.position - bullet.transform.forward, false);
		
		base.Shoot (bullet);
	}
	
	public override void FirstDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		if(!ActionCam.InAction){
			ActionCam.ObjectLookAt = bullet.gameObject;
			ActionCam.ObjectFollowing = bullet.gameObject;
			ActionCam.Follow = true;
			
			// The camera goes one unit to the bullet's right and two units behind it.
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right - bullet.transform.forward*2, false);
			ActionCam.ActionBullet(10);
			ActionCam.SlowmotionNow(0.1f,10);
		}
		base.FirstDetected (bullet, target, point);
	}
	
	public override void TargetDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		if(!ActionCam.HitTarget){
			ActionCam.ObjectLookAt = bullet.gameObject;
			ActionCam.ObjectFollowing = bullet.gameObject;
			
			ActionCam.ActionBullet(10);
			ActionCam.SlowmotionNow(0.01f,10);
			ActionCam.Follow = true;
			// For a Length of 5 this gives -4.
			ActionCam.LengthOffset = -(ActionCam.Length-1);
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right - bullet.transform.forward , ActionCam.Detected);
		}
		base.TargetDetected (bullet, target, point);
	}
	
	
	
	public override void TargetHited (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		ActionCam.Follow = false;
		
		ActionCam.ObjectFollowing = target.gameObject;
		ActionCam.ObjectLookAt = target.gameObject;
		ActionCam.ActionBullet(3);
		ActionCam.Slowmotion(0.05f,3.2f);
		ActionCam.SetPosition(point + bullet.transform.right*2 , ActionCam.Detected);
		
		base.TargetHited (bullet, target, point);
		
	}
	
}
