/*
 * Base camera preset the bullet calls at each stage of its flight: Shoot clears the per-shot flags
 * and offset, detection and hit set Detected and HitTarget, and each returns early without
 * ActionCam.
 */
using UnityEngine;

public class AS_ActionPreset : MonoBehaviour {
	public AS_ActionCamera ActionCam;
	
	public virtual void Shoot (GameObject bullet)
	{
		if(!ActionCam)return;
		ActionCam.HitTarget = false;
		ActionCam.Detected = false;
		ActionCam.LengthOffset = 0;
	}
	
	public virtual void FirstDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
	}
	
	public virtual void TargetDetected (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		ActionCam.Detected = true;
	}
	
	public virtual void TargetHited (ActionBullet bullet, AS_BulletHiter target, Vector3 point)
	{
		if(!ActionCam)return;
		ActionCam.HitTarget = true;
	}
}
