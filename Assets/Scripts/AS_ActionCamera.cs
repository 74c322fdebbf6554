/*
 * Runs a cinematic camera for shots: presets set what it follows, where it stands and what it
 * faces, and LateUpdate applies them each frame. Its timers use real time, so the slow motion it
 * drives through Time.timeScale cannot stretch them.
 */
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour {
	public bool InAction;
	public bool Follow;
	public bool HitTarget;
	public bool Detected;
	public float Length = 5;
	public float LengthOffset;
	public GameObject ObjectFollowing;
	public GameObject ObjectLookAtRoot;
	
	GameObject objectLookAt;
	Vector3 lookAtPosition;
	Vector3 glidePosition;
	bool gliding;
	float actionEnd;
	float slowEnd;
	float slowScale = 1;
	
	public GameObject ObjectLookAt {
		get { return objectLookAt; }
		set {
			objectLookAt = value;
			ObjectLookAtRoot = value ? value.transform.root.gameObject : null;
		}
	}
	
	public void SetPosition(Vector3 position, bool glide){
		glidePosition = position;
		gliding = glide;
		if(!glide)transform.position = position;
	}
	
	public void SetLookAtPosition(Vector3 position){
		lookAtPosition = position;
	}
	
	public void ActionBullet(float seconds){
		InAction = true;
		actionEnd = Time.realtimeSinceStartup + seconds;
	}
	
	public void SlowmotionNow(float scale, float seconds){
		Slowmotion(scale, seconds);
		Time.timeScale = scale;
	}
	
	public void Slowmotion(float scale, float seconds){
		slowScale = scale;
		slowEnd = Time.realtimeSinceStartup + seconds;
	}
	
	void LateUpdate(){
		float now = Time.realtimeSinceStartup;
		if(InAction && now >= actionEnd){
			InAction = false;
			Follow = false;
			ObjectFollowing = null;
			ObjectLookAt = null;
			// Also ends slow motion: the check below then sees now >= slowEnd and resets timeScale
			// to 1 in this same frame.
			slowEnd = now;
		}
		// A slowEnd of 0 means no slow motion; otherwise each frame closes a tenth of the gap,
		// e.g. 1 toward 0.2 gives 0.92, then 0.848.
		if(slowEnd > 0){
			if(now >= slowEnd){
				Time.timeScale = 1;
				slowEnd = 0;
			}
			else Time.timeScale += (slowScale - Time.timeScale) * 0.1f;
		}
		
		if(gliding)
			transform.position = Vector3.Lerp(transform.position, glidePosition, Time.unscaledDeltaTime * 5);
		// Runs after the glide, so following wins: it keeps the direction from the followed object
		// and resets the distance to Length + LengthOffset.
		if(Follow && ObjectFollowing){
			Vector3 offset = transform.position - ObjectFollowing.transform.position;
			transform.position = ObjectFollowing.transform.position + offset.normalized * (Length + LengthOffset);
		}
		Vector3 view = (ObjectLookAt ? ObjectLookAt.transform.position : lookAtPosition) - transform.position;
		if(view.magnitude > 0)
			transform.rotation = Quaternion.LookRotation(view);
	}
}
