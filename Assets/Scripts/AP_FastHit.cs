/*
 * Sets up a quick camera sequence for a shot. The camera is released on firing, then placed beside
 * the bullet with slow motion on first detection. After that it is fixed on the detection point
 * instead of on any object.
 */
using UnityEngine;

//Fast "Phantom" Camera Behavior Similar to Matrix Style.
public class AP_FastHit : AS_ActionPreset {
	
	public override void Shoot (GameObject bullet)
	{
		if(!ActionCam)return;
		ActionCam.InAction = false;
		ActionCam.Follow = false;
		base.Shoot (bullet);
	}
	
	public override void FirstDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		
		if(!ActionCam.InAction){
			ActionCam.Follow = true;
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right - bullet.transform.forward*2, false);
			ActionCam.Slowmotion(0.5f,10);
		}
		
		base.FirstDetected (bullet, target, point);
	}
	
	public override void TargetDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		
		// Both object references are cleared before SetLookAtPosition. The camera then sits one
		// unit right of and two units behind the detection point, measured along the bullet's
		// axes.
		if(!ActionCam.HitTarget){
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			ActionCam.SetLookAtPosition(point);
			
			ActionCam.SetPosition(point + bullet.transform.right - bullet.transform.forward*2, false);
			
		}
		
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		
		if(!ActionCam.HitTarget){
			ActionCam.Follow = true;
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			
			ActionCam.ActionBullet(3);
			ActionCam.SlowmotionNow(0.2f,3);
		}
		base.TargetHited (bullet, target, point);
		
	}
	
}
