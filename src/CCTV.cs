using UnityEngine;

/// <summary>
/// Any collider tagged Player inside this trigger fails the level, and this repeats on every
/// physics step that it stays inside.
/// </summary>
public class CCTV : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerStay(Collider col)
    {


        if (col.gameObject.tag == "Player")
        {
            Debug.Log(col.name);
            StartCoroutine(GameObject.Find("ScriptManager").GetComponent<LevelManager>().LevelFailed());
        }
    }
}
