using UnityEngine;

public class PaperBall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Launched once at 15 units per second along its facing direction, after which physics
        // alone moves it.
        this.GetComponent<Rigidbody>().velocity = this.transform.forward * 15;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
