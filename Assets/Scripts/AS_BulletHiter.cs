/*
 * Hit zone a bullet strikes: both OnHit overloads are empty in this class, and AddAudio plays one
 * random clip from Sounds, if any, at the point.
 */
using UnityEngine;

public class AS_BulletHiter : MonoBehaviour {
	public GameObject RootObject;
	public float damageRatio = 1;
	public AudioClip[] Sounds;
	
	public void AddAudio(Vector3 point){
		if(Sounds.Length > 0)
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], point);
	}
	
	public virtual void OnHit (RaycastHit hit, ActionBullet bullet)
	{
	}
	
	public virtual void OnHit (Vector3 position, string tag, float damage, ActionBullet bullet)
	{
	}
}
