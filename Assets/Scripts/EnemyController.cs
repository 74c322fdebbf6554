/*
 * Keeps an enemy passive until Global.totalBulletShot shows a first bullet fired. For about three
 * seconds after that shot, it removes RandomWalk, pauses patrolling, eases the enemy's rotation
 * relative to the player and cross-fades a random reaction clip. After that it enables attack and
 * patrol each frame and shows the health bar once hp falls below its starting value.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
  

    public GameObject healtbar;
    public Status status;
    /// <summary>
    /// Starting hp copied from status in Start, used to detect the first damage.
    /// </summary>
    float hp;
    public AnimationClip[] AfterFirstshotAnimation;
	private string currentAnimationName;
	bool isfistime;
	bool FirstMarkGen;

    float animationTime ;

    Transform plyerPosition;
    AttackOnPlayer attackOnPlayer;
    PatrolBehavior patrolBehavior;
    // Use this for initialization
    void Start()
    {

        if (status == null)
        {
            status = gameObject.GetComponent<Status>();
        }
        attackOnPlayer = gameObject.GetComponent<AttackOnPlayer>();
        patrolBehavior = gameObject.GetComponent<PatrolBehavior>();
        hp = status.hp;
        animationTime = Time.time;
        plyerPosition = GameObject.FindGameObjectWithTag("Player").transform;

    }

    // Update is called once per frame
    void Update()
    {
        // A hit or dead enemy skips all behaviour this frame.
        if (status.isHited || status.hp <= 0)
        {
            return;
        }

        if (Global.totalBulletShot >= 1)
        {

            if (AfterFirstshotAnimation.Length>0 && !isfistime)
            {
                // Until the first shot the else branch at the end keeps resetting animationTime,
                // so these three seconds start from that shot.
                if (animationTime + 3 > Time.time)
                {
                    RandomWalk randomWalk = gameObject.GetComponent<RandomWalk>();
                    if (randomWalk != null)
                    {
                        Destroy(randomWalk);
                    }

                    if (patrolBehavior != null)
                    {
                        patrolBehavior.enabled = false;
                    }

                    Vector3 heading = plyerPosition.position - transform.position;
                    // The heading is negated, so the target rotation faces away from the player;
                    // the 0.8 factor makes the turn gradual.
                    var rotation = Quaternion.LookRotation(-heading);
                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 0.8f);

                    afterFirstShot();

                    return;
                }
                else {
                    // Once set, the reaction window is never entered again.
                    isfistime = true;

                }
            }
      

            if (attackOnPlayer != null)
                attackOnPlayer.enabled = true;
      
            if (patrolBehavior != null)
                patrolBehavior.enabled = true;
            

            if (status.hp < hp)
            {
                if (!FirstMarkGen)
                {
                    FirstMarkGen = true;
    
                }
                healtbar.SetActive(true);
            }
        }
        else{
			animationTime = Time.time;

		}
    }

    private void afterFirstShot(){
        // Random.Range with integers excludes the upper bound, so every index is valid.
        currentAnimationName = AfterFirstshotAnimation[Random.Range(0, AfterFirstshotAnimation.GetLength(0))].name;
        GetComponent<Animation>().CrossFade(currentAnimationName, 0.5f, PlayMode.StopAll);
    }

}
