/*
 * Stages a slow camera sequence that moves toward the target. The camera is released on firing and
 * placed beside the bullet under slow motion at first detection. It is then anchored on the target
 * while looking at the bullet, and released from both objects on the hit.
 */
using UnityEngine;

//Slow "Phantom" Camera Behavior Similar to Matrix Style.
public class AP_SlowHitPreset : AS_ActionPreset {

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
			
			ActionCam.Slowmotion(0.1f,10);
		}
		
		base.FirstDetected (bullet, target, point);
	}
	
	public override void TargetDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		
		if(!ActionCam.HitTarget){
			ActionCam.ObjectFollowing = target.gameObject;
			ActionCam.ObjectLookAt = bullet.gameObject;
			ActionCam.SlowmotionNow(0.08f,3);
			// Two units right of and two units ahead of the detection point along the bullet's
			// axes, so the camera looks back at the incoming bullet.
			ActionCam.SetPosition(point + bullet.transform.right *2 + bullet.transform.forward*2, false);
			ActionCam.ActionBullet(10);
		}
		
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		
		if(!ActionCam)return;
		if(!ActionCam.HitTarget){
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			ActionCam.ActionBullet(3);
			
			ActionCam.SlowmotionNow(0.1f,3);
		}
		base.TargetHited (bullet, target, point);
	}
}
