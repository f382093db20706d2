/*
 * Acts as a delivery goal: when the player enters the trigger it sets MomEnter and branches on the
 * LevelManager's CurrentLevel. For levels 3, 4, 5, 8 and 9 it hides the carried item held by the
 * TriggerObject on the "GlowPoint" object and shows the placed version in the scene. Every branch
 * then starts LevelComplete, with level 2 completing at once and no swap.
 */
using UnityEngine;

public class GlowPoint : MonoBehaviour {

	public GameObject Mom;

    public GameObject Food;

    public GameObject DogFood;

    public GameObject Basket;

    public GameObject DFood2;

    public GameObject Book;

    public GameObject Dog;

    public bool MomEnter;

	// Use this for initialization
	void Start () {

		MomEnter = false;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {

			MomEnter = true;
            // CurrentLevel is read afresh from the ScriptManager's LevelManager for each
            // comparison, so the branch follows its value at the moment of entry.
            if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 2)
            {
                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
            }
            else if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 3)
            {

                // The carried bowl is looked up on the TriggerObject of the object named
                // "GlowPoint", not through this component's fields, so that object must exist in
                // level 3; Food is then shown in its place.
                GameObject.Find("GlowPoint").GetComponent<TriggerObject>().HandBowl.SetActive(false);
                Food.SetActive(true);

                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());


            }
            else if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 4)
            {

                // Levels 4 and 8 hide the same hand item, HandDFood, but reveal different placed
                // objects, DogFood and DFood2, and both play the dog's Eating animation.
                GameObject.Find("GlowPoint").GetComponent<TriggerObject>().HandDFood.SetActive(false);
                DogFood.SetActive(true);

                Dog.GetComponent<Animation>().CrossFade("Eating", 0.3f);

                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
            }
            else if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 5)
            {

                GameObject.Find("GlowPoint").GetComponent<TriggerObject>().HandBasket.SetActive(false);
                Basket.SetActive(true);

                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
            }
            else if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 8)
            {

                GameObject.Find("GlowPoint").GetComponent<TriggerObject>().HandDFood.SetActive(false);
                DFood2.SetActive(true);

                Dog.GetComponent<Animation>().CrossFade("Eating", 0.3f);

                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
            }
            else if (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 9)
            {

                // As in the other delivery branches, visibility is swapped before the completion
                // coroutine starts.
                GameObject.Find("GlowPoint").GetComponent<TriggerObject>().HandBook.SetActive(false);
                Book.SetActive(true);

                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());


            }





            else
            {
                // Levels with no branch above, such as 1, 6, 7 and 10, complete here.
                StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelComplete());
            }
        }
    }
    
}
