/*
 * Tracks a character's hit points. ApplyDamage lowers hp, updates the health bar and global score,
 * then starts either a death or a hit reaction whose prior animation resumes a second later.
 * CopyTransformsRecurse copies the pose onto a ragdoll hierarchy, can retarget the action camera
 * to it, and pushes it with the last damage velocity.
 */
using UnityEngine;

public class Status : MonoBehaviour {
	public GameObject healthBar;
	public int hp = 100;
	public string playerTag = "Player";
	
	public AnimationClip[] deadAnimations;
	public GameObject[] deadParticles;
	
	public AnimationClip[] hitedAnimations;
	public AnimationClip idleAnimation;
	
	public GameObject[] hitedParticles;
	[HideInInspector]
	public bool isHited = false;
	
	/// <summary>
	/// When true, a killing hit counts toward total kills and updates the mission objectives.
	/// </summary>
	public bool deathCount = true;
	public AudioClip[] deadSound;
	
	
	private Animation animation;
	private Vector3 velositydamage;
	private AS_ActionCamera actioncam;
	private AS_RagdollReplace ragdollReplace;
	private string animationNameBeforeHit;
	
	public void ApplyDamage (int damage , Vector3 velosity,string objTag,Vector3 hitePosition) {
		velositydamage = velosity;
		
		// An already dead character gets no further damage, score or death handling; the hit only
		// enables gravity.
		if(hp <= 0) {
			GetComponent<Rigidbody>().useGravity = true;
			return;
		}
		
		hp -= damage;
		
		if(healthBar){
			if(hp > 0) {
				healthBar.SetActive(true);
			}
			else{
				healthBar.SetActive(false);
			}
			// The fill is hp over 100, so hp 65 gives 0.65.
			healthBar.GetComponent<EnergyBar>().ValueF = hp/100.0f;
		}
		
		if(animation == null)
			animation = gameObject.GetComponent<Animation>();
		
		// Score by hit tag: head 20, body or lungs 10, prisoner ends the game with no score, Heli
		// adds nothing, any other tag 5.
		if(objTag == "hit_head"){
			Global.score += 20;
			Global.headShots++;
		}
		else if(objTag == "hit_body"){
			Global.score += 10;
			Global.bodyshot++;
		}
		else if (objTag == "prisoner"){
			Global.isGameOver = true;
		}
		else if (objTag == "Heli"){
		}
		else if(objTag == "hit_lungs"){
			Global.score += 10;
			Global.lungShot++;
		}
		else
			Global.score += 5;
		
		if(hp <= 0) {
			if(deathCount){
				Global.totalKill++;
				GetComponent<Rigidbody>().useGravity = true;
				GameObject gameOn = GameObject.Find("GameOn(Clone)");
				if(gameOn != null) gameOn.GetComponent<MissonObjective>().UpdateMissionObjectives();
			}
			// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length
			// - 1.
			Dead(Random.Range(0,deadAnimations.Length));
		}
		else if (hitedAnimations.Length > 0) {
			Hited(Random.Range(0, hitedAnimations.Length),hitePosition);
		}
	}
	
	public void Dead(int index){
		animation.Stop();
		if(deadAnimations.Length > 0){
			animation[deadAnimations[index].name].layer = 13;
			animation[deadAnimations[index].name].speed = 0.7f;
			animation.Play(deadAnimations[index].name);
		}
		else if (deadParticles.Length > 0){
			Destroy(Instantiate(deadParticles[Random.Range(0, deadParticles.Length)],transform.position, Quaternion.identity),4);
		}
		
		Destroy(gameObject,6);
		GetComponent<Rigidbody>().freezeRotation = false;
		
		// Random.Range(0,3) gives 0, 1 or 2, so the death sound plays on about one death in three.
		if(Random.Range(0,3) != 0)
			return;
		
		
		if(deadSound.Length > 0){
			AudioSource.PlayClipAtPoint(deadSound[Random.Range(0, deadSound.Length)],GameObject.FindGameObjectWithTag(playerTag).transform.position);
		}
	}
	
	public void Hited(int index,Vector3 hitePosition){
		isHited = true;
		
		// The animation is recorded only when no hit clip is playing, so a hit during a reaction
		// never stores the hit clip as the one to restore.
		if(!IsHitedAnimationPlaying()){
			animationNameBeforeHit = CurrentAnimationName();
		}
		
		animation.Stop();
		
		if(hitedAnimations.Length > 0){
			animation[hitedAnimations[index].name].layer = 13;
			animation[hitedAnimations[index].name].speed = 0.7f;
			animation.Play(hitedAnimations[index].name);
		}
		else if (hitedParticles.Length > 0){
			Destroy(Instantiate(hitedParticles[Random.Range(0, hitedParticles.Length)],hitePosition, Quaternion.identity),4);
		}
		
		// After one second the stored animation resumes, unless the character has died in the
		// meantime.
		Invoke("PlayBeforeHitAnimation",1);
		
	}
	private string CurrentAnimationName(){
		foreach(AnimationState pState in animation){
			if(animation.IsPlaying(pState.name))
				return pState.name;
		}
		// Falls back to the idle clip, then to an empty string when nothing plays and no idle clip
		// is set.
		if(idleAnimation)return idleAnimation.name;
		return string.Empty;
	}
	
	public void PlayBeforeHitAnimation(){
		if(hp <= 0) return;
		animation.Stop();
		if(animationNameBeforeHit != null && animationNameBeforeHit != string.Empty){
			print("hited " + animationNameBeforeHit + " hp=" + hp);
			animation.Play(animationNameBeforeHit);
		}
		isHited = false;
	}
	
	public bool IsHitedAnimationPlaying(){
		foreach(AnimationClip pClip in hitedAnimations){
			if(animation.IsPlaying(pClip.name))
				return true;
		}
		return false;
	}
	
	public void CopyTransformsRecurse (Transform src,GameObject dst) {
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		if(!actioncam) actioncam = FindObjectOfType<AS_ActionCamera>();
		if(!ragdollReplace) ragdollReplace = dst.GetComponent<AS_RagdollReplace>();
		
		if(actioncam && actioncam.ObjectLookAtRoot == this.gameObject && ragdollReplace != null){
			actioncam.ObjectLookAt = ragdollReplace.LootAtObject.gameObject;
			if(ragdollReplace.GetComponent<Rigidbody>()){
				ragdollReplace.GetComponent<Rigidbody>().AddForce(velositydamage,ForceMode.Impulse);
			}
		}
		// Children are matched by name under the source; a child with no match keeps its pose, and
		// its subtree is skipped.
		foreach(Transform child in dst.transform) {
			Transform curSrc = src.Find (child.name);
			if (curSrc)
				CopyTransformsRecurse (curSrc,child.gameObject);
		}
	}
}
