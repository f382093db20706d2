/*
 * Controls a NavMeshAgent character that heads for goal each frame and stops being calm once the
 * player comes within 2 units or strikes it. Reacting characters with CanFight chase the player
 * and punch when close, while others run at speed 2.5. Reaching a goal point makes StayOnPoint
 * idle there and then send the character back toward a patrol point. Damage lowers Health, and a
 * death in level 3 or 9 completes the level, while the HitReaction, isAttacking and Staying flags
 * keep the coroutines from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
public class NormalPeople : MonoBehaviour
{
    public Transform goal;
    private NavMeshAgent agent;
    public bool CanFight;
    public bool NormalMood;
    public bool CanPatrol;

    /// <summary>
    /// Distance to the player's body, refreshed only in the calm check and in AfterHit, so the
    /// level 3 and 9 checks read the value stored on the previous frame.
    /// </summary>
    public float dist;
    public GameObject[] PatrolingPoints;
    public float Health;
    public bool IsAlive;
    public bool HitReaction;
    public bool isAttacking;
    public GameObject RightHand;
    int EndTemp;
    int temp;
    int currentNumber, NextNumber;
    public bool Staying;

    void Start()
    {
        agent = this.GetComponent<NavMeshAgent>();
        IsAlive = true;
        isAttacking = false;
        // Chosen once here and not changed later, so every stay ends by heading for this same
        // patrol point; PatrolingPoints needs at least one entry.
        currentNumber = Random.Range(0, PatrolingPoints.Length);
      
    }

    void Update()
    {


        // In levels 3 and 9 the character never stays calm and starts a punch whenever the player
        // is under 2 units away.
        if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel==3)
        {
            NormalMood = false;
            if (dist < 2)
            {
                Fight();
            }
        }

        if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 9)
        {
            NormalMood = false;
            if (dist < 2)
            {
                Fight();
            }
        }

        if (NormalMood && !CanFight)
        {
            dist = Vector3.Distance(GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody.position, transform.position);

            if (dist < 2)
            {
                NormalMood = false;
            }

        }


        if (!NormalMood)
        {
            AfterHit();
        }

        agent.destination = goal.position;

    }

    private void AfterHit()
    {
        dist = Vector3.Distance(GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody.position, transform.position);



        if (CanFight && IsAlive)
        {


            // Fighters run when farther than 2.3 units and walk when nearer, both only while
            // isAttacking is set. At 1.1 units or less they stop and call Fight: at 3 units a
            // fighter mid-attack runs, at 1.5 it walks, and at 1.0 it halts.
            if (dist > 2.3f && HitReaction == false && IsAlive == true && isAttacking == true)
            {

                goal = GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody;
                this.GetComponent<Animation>().CrossFade("Run", 0.4f);
            }
            if (dist < 2.3f && HitReaction == false && IsAlive == true && isAttacking == true)
            {

                goal = GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody;
                this.GetComponent<Animation>().CrossFade("Walk_Forward", 0.4f);
            }
            if (dist <= 1.1f && HitReaction == false && IsAlive == true)
            {

                goal = this.transform;
                Fight();
            }

        }

        if (CanFight == false && IsAlive == true)
        {

            if (temp == 0)
            {
                temp = 1;

            }
            this.GetComponent<NavMeshAgent>().speed = 2.5f;
            
            if (!Staying)
            {
                this.GetComponent<Animation>().CrossFade("Run", 0.1f);
            }
        }


    }

    private void Fight()
    {
        if (IsAlive == true && HitReaction == false && isAttacking == false)
        {

            // The character faces the player before the swing; isAttacking stays set until
            // NormalizationAfterAttack clears it, so Fight calls from Update in the meantime do
            // nothing.
            this.transform.LookAt(GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody);
            isAttacking = true;
            // The integer Range excludes its upper bound and gives 1 to 4, so Punch1 and Punch2
            // each come up half the time.
            switch (Random.Range(1, 5))
            {
                case 1:
                    this.GetComponent<Animation>().CrossFade("Punch1", 0.4f);

                    break;
                case 2:
                    this.GetComponent<Animation>().CrossFade("Punch1", 0.4f);

                    break;
                case 3:
                    this.GetComponent<Animation>().CrossFade("Punch2", 0.4f);

                    break;
                case 4:
                    this.GetComponent<Animation>().CrossFade("Punch2", 0.4f);

                    break;

            }
            StartCoroutine(NormalizationAfterAttack());
        }


    }
    IEnumerator NormalizationAfterAttack()
    {
        yield return new WaitForSeconds(0.3f);
        // The right hand's collider is on only from 0.3 to 0.6 seconds after the punch begins,
        // which limits when a punch can touch anything.
        RightHand.GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(0.3f);
        isAttacking = false;
        RightHand.GetComponent<Collider>().enabled = false;

    }
    public void Damage()
    {
        if (IsAlive == true && HitReaction == false)
        {
            HitReaction = true;
            // Each accepted hit takes 0.9, so Health 2 drops to 1.1, then 0.2, and the third hit
            // kills. HitReaction blocks further hits until NormalizeAfterHitReaction clears it
            // half a second later, but after a death it stays set, so the body takes no more
            // damage.
            Health -= 0.9f;

            if (Health <= 0)
            {
                IsAlive = false;
                // Removal waits three seconds so the Death animation can play, while the collider,
                // physics and movement stop at once.
                Destroy(this.gameObject, 3);
                this.GetComponent<Animation>().CrossFade("Death", 0.4f);
                this.GetComponent<Collider>().enabled = false;
                this.GetComponent<Rigidbody>().isKinematic = true;
                goal = this.transform;

                if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 3)
                {
                    StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
                }
                if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 9)
                {
                    StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
                }

            }
            else if (Health > 0)
            {
                StartCoroutine(NormalizeAfterHitReaction());
            }


        }

    }

    IEnumerator NormalizeAfterHitReaction()
    {
        if (CanFight == true)
        {
            this.GetComponent<Animation>().CrossFade("HitReaction", 0.4f);
            yield return new WaitForSeconds(0.5f);
            this.transform.LookAt(GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody);
            this.GetComponent<Animation>().CrossFade("IdleSimple", 0.4f);
            HitReaction = false;
        }
        else
        {
            this.GetComponent<Animation>().CrossFade("HitReaction", 0.4f);
            yield return new WaitForSeconds(0.5f);
          
            this.GetComponent<Animation>().CrossFade("IdleSimple", 0.4f);
            HitReaction = false;
        }


    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "hand" || col.gameObject.tag == "leg")
        {
            // In level 8, striking this character fails the level instead of damaging it.
            if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel==8)
            {
                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelFailed());

            }
            else
            {
                Damage();
            StopCoroutine(StayOnPoint());
            NormalMood = false;
            }
            

        }

        // Arrival is matched by name against goal, so any trigger whose name equals the current
        // goal's starts a stay.
        if (col.gameObject.name == goal.name)
        {
            StartCoroutine(StayOnPoint());

        }

    }

    IEnumerator StayOnPoint()
    {
       // Staying blocks a second stay while one runs, and it stays set through the final wait, so
       // a trigger entered then is ignored. Fighters idle 10 seconds at the point, and
       // non-fighters 1 second.
       if(Staying==false)
        {
            if (CanFight == true)
            {
                Staying = true;
                goal = this.transform;
                yield return new WaitForSeconds(0.5f);
                this.GetComponent<Animation>().CrossFade("IdleSimple", 0.4f);
                yield return new WaitForSeconds(10);
                goal = PatrolingPoints[currentNumber].transform;
                this.GetComponent<Animation>().CrossFade("Walk_Forward", 0.4f);
                yield return new WaitForSeconds(1.5f);
                Staying = false;
            }
        if (CanFight == false)
            {
                Staying = true;
                goal = this.transform;
                yield return new WaitForSeconds(0.5f);
                this.GetComponent<Animation>().CrossFade("IdleSimple", 0.4f);
                yield return new WaitForSeconds(1);
                goal = PatrolingPoints[currentNumber].transform;
                this.GetComponent<Animation>().CrossFade("Run", 0.1f);
                yield return new WaitForSeconds(0.5f);
                Staying = false;
            }
        }
       

    }
}
