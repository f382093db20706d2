/*
 * Drives a throwing enemy that turns toward the player's body every frame, throws on a repeating
 * timer, counts "ball" trigger hits, and plays its death animation and removes itself once five
 * hits are counted. Both repeating calls share one interval, so each throw animation starts 0.75 s
 * before its fruit appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyThrow : MonoBehaviour {

    public GameObject shootPoint;

    public GameObject Fruits;

    public bool temp;

    public bool hit;

    public int HitCount;

    // Use this for initialization
    void Start () {

        // Integer Random.Range excludes the upper bound, so the interval is 2 to 6 whole seconds,
        // chosen once per enemy.
        int throwInterval = Random.Range(2, 7);


        InvokeRepeating("shootPlayer", 10f, throwInterval);

        InvokeRepeating("animatePayer", 10f, throwInterval);


    }

    void shootPlayer()
    {

        StartCoroutine(delayForShooting());

    }

    IEnumerator delayForShooting()
    {
        yield return new WaitForSeconds(0.75f);

        GameObject fruit = Instantiate(Fruits, shootPoint.transform.position, shootPoint.transform.rotation);

        // Each spawned fruit is removed after 8 s whether or not it hits anything.
        Destroy(fruit, 8f);

        Debug.Log("player ko maro");
    }

    void animatePayer()
    {
        gameObject.GetComponent<Animation>().CrossFade("Throw", 0.1f);

        Debug.Log("player ko maro2");
    }
	
	// Update is called once per frame
	void Update () {

        // Death plays from the fifth hit on, so a later hit does not replace it.
        if(HitCount >= 5)
        {

            gameObject.GetComponent<Animation>().CrossFade("Death", 0.5f);

            Destroy(gameObject, 3f);

        }
        transform.LookAt(GameObject.Find("ScriptManager").GetComponent<PlayerController>().PlayerBody);
	}

    void OnTriggerEnter(Collider col) {
        if (col.gameObject.tag == "ball")
        {

            HitCount++;

            gameObject.GetComponent<Animation>().CrossFade("HitReaction", 1f);

        }

        
    
    }
}
