/*
 * Drives a character's animation and navigation from shared global game flags each frame. While
 * the game is paused, won or over, it stops the animator and any assigned navigation components,
 * and re-enables them otherwise. Once a bullet has been fired it sets the shoot and run animation
 * flags, skipping the run flag when hp is zero or below.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AI : MonoBehaviour
{
    public PatrolBehavior patrolBehavior;
    public Status status;


    public Animator animator;
    public NavController navController;
    public NavMeshAgent agent;
    public float AnimSpeed=0.1f;


    void Start()
    {
        // Clearing the shared flag keeps Update from setting IsRun until a shot happens in this
        // scene.
        Global.isBulletFired = false;
        animator.speed = AnimSpeed;
    }
    void Update()
    {

        if(Global.isPause||Global.isSuccess||Global.isGameOver)
        {
            animator.enabled =false;
            // Navigation components are optional, so both must be assigned before either is
            // toggled.
            if(navController!=null&&agent!=null)
            {
                navController.enabled=false;
                agent.enabled=false;
            }

        }else
        {
            animator.enabled=true;
            if(navController!=null&&agent!=null)
            {
                navController.enabled=true;
                agent.enabled=true;
            }
            if(!Global.isPause&&Global.isBulletFired)
            {
                animator.SetBool("AfterShoot",true);
            }
            else{ animator.SetBool("AfterShoot",false);}
            if (Global.isBulletFired)
            {
                //AI is died!!!!
                if (status.hp <= 0)
                {
                    return;
                }


                animator.SetBool("IsRun", true);



            }
        }


    }

    /// <summary>
    /// After three seconds, clears IsPause and sets IsRun.
    /// </summary>
    IEnumerator wait()
    {
        yield return new WaitForSeconds(3f);
        animator.SetBool("IsPause", false);
        animator.SetBool("IsRun", true);
    }




}
