/*
 * Runs a slowed camera sequence around a shot. The camera is released on firing, set beside the
 * bullet with slow motion on first detection, and kept on the bullet with a stronger slowdown when
 * the target is detected. On the hit it is released from both objects.
 */
using UnityEngine;

//Slow "Phantom" Camera Behavior Similar to Matrix Style.
public class AP_HitSlowPreset : AS_ActionPreset {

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
		
		// The InAction check keeps a camera that is already in an action sequence from being
		// repositioned here.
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
		
		if(!ActionCam.HitTarget){
			ActionCam.ObjectFollowing = bullet.gameObject;
			ActionCam.ObjectLookAt = bullet.gameObject;
			
			ActionCam.SlowmotionNow(0.08f,3);
			ActionCam.SetPosition(bullet.transform.position + bullet.transform.right - bullet.transform.forward*2, false);
			ActionCam.ActionBullet(10);
			
		}
		
		base.TargetDetected (bullet, target, point);
	}
	
	public override void TargetHited (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		
		// Clearing both references leaves the camera with no object to follow or look at during
		// the hit slowdown.
		if(!ActionCam.HitTarget){
			ActionCam.Follow = true;
			ActionCam.ObjectFollowing = null;
			ActionCam.ObjectLookAt = null;
			
			ActionCam.ActionBullet(3);
			ActionCam.SlowmotionNow(0.1f,3);
		}
		base.TargetHited (bullet, target, point);
		
	}
}
