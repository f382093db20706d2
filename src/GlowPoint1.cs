using UnityEngine;

public class GlowPoint1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// This is a plain goal spot: any Player entry completes the level, with no item swap.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player" )
        {

            StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
        }
    }
}
