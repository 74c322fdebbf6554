/*
 * Counts the shot in Global, then moves forward Speed × scaled delta time per frame while
 * raycasting ahead: on a hit zone the preset hears FirstDetected once and TargetDetected within
 * DetectDistance, and a hit inside this frame's step calls OnHit and TargetHited and destroys the
 * bullet.
 */
using UnityEngine;

public class ActionBullet : MonoBehaviour {
	public float Damage = 100;
	public float HitForce = 10;
	public float Speed = 300;
	public float DetectDistance = 10;
	
	AS_ActionPreset preset;
	bool detected;
	
	void Start(){
		Global.isBulletFired = true;
		Global.totalBulletShot++;
		preset = FindObjectOfType<AS_ActionPreset>();
		preset.Shoot(gameObject);
	}
	
	void Update(){
		float step = Speed * Time.deltaTime;
		RaycastHit hit;
		if(Physics.Raycast(transform.position, transform.forward, out hit)){
			AS_BulletHiter target = hit.collider.GetComponent<AS_BulletHiter>();
			if(target){
				if(!detected){
					detected = true;
					preset.FirstDetected(this, target, hit.point);
				}
				if(hit.distance <= DetectDistance)
					preset.TargetDetected(this, target, hit.point);
				if(hit.distance <= step){
					target.OnHit(hit, this);
					preset.TargetHited(this, target, hit.point);
					Destroy(gameObject);
					return;
				}
			}
		}
		transform.position += transform.forward * step;
	}
}
