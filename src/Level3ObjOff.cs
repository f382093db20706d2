using UnityEngine;

public class Level3ObjOff : MonoBehaviour {

    public GameObject LevelObjects; // level objects
    public GameObject Player; // player object

 
    void Start () {
        LevelObjects.SetActive(false); // making all level objects false at start

	}

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame. Once Player is inactive in the hierarchy, the objects are
        // shown, and this script never hides them again.
        if (!Player.activeInHierarchy) // if player is no more in the scene
            LevelObjects.SetActive(true); // then make display all the level objects
    }
}
