/*
 * Turns a bullet hit on this part into damage on the root object's Status, if it has one, then
 * plays the hit sound and continues to base handling.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {
	
	public override void OnHit (RaycastHit hit, ActionBullet bullet)
	{
		if(RootObject.GetComponent<Status>()){
			// Damage is scaled by damageRatio and truncated to int: 30 at 0.33 gives 9.
			RootObject.GetComponent<Status>().ApplyDamage((int)(bullet.Damage * damageRatio),bullet.transform.forward*bullet.HitForce,hit.collider.tag,hit.point);
		}	
		
		AddAudio(hit.point);
		base.OnHit (hit, bullet);
	}
	
	public override void OnHit (Vector3 position,string tag, float damage, ActionBullet bullet) {

		if(RootObject.GetComponent<Status>()){
			RootObject.GetComponent<Status>().ApplyDamage((int)(damage * damageRatio),bullet.transform.forward*bullet.HitForce,tag,position);
		}
		
		AddAudio(position);
		
		base.OnHit(position,tag,damage,bullet);
	}
}
