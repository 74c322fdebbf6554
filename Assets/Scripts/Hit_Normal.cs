/*
 * Plays the hit sound at the impact point, then defers to base handling.
 */
using UnityEngine;

public class Hit_Normal : AS_BulletHiter {
	
	public override void OnHit (RaycastHit hit, ActionBullet bullet)
	{			
		AddAudio(hit.point);
		base.OnHit (hit, bullet);
	}
}
