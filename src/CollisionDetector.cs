/*
 * Turns this object's physical contacts into game state: touching a "Teacher"-tagged object fails
 * the level, and resting on or leaving "ground"-tagged objects sets or clears the grounded flag on
 * the ScriptManager's PlayerController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionDetector : MonoBehaviour {

    private int hit;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.tag == "Teacher"){

            StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelFailed());
        }
    }
 
    void OnCollisionStay(Collision col)
    {

        if (col.gameObject.tag == "ground")
        {

            GameObject.Find("ScriptManager").GetComponent<PlayerController>().IsGrounded = true;
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "ground")
        {

            // Exit clears the flag at once; if another ground object is still touched, its next
            // OnCollisionStay sets the flag back to true.
            GameObject.Find("ScriptManager").GetComponent<PlayerController>().IsGrounded = false;
        }
    }

    void OnTriggerEnter(Collider col)
    {


    }

    IEnumerator WaitAfterPunch()
    {

        yield return new WaitForSeconds(0.3f);

        hit = 0;
    }
}
