using UnityEngine;

public class LookAtTargetController : MonoBehaviour {
    public Transform Target;
    public bool smooth = true;
    public float damping = 6f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Target != null)
        {
            if (smooth)
            {
                // This points the forward axis from the arrow toward the target, as the LookAt
                // branch does.
                Quaternion Rotation = Quaternion.LookRotation(Target.position - transform.position);
                // For example, a damping of 6 at 60 fps turns the arrow a tenth of the remaining
                // angle each frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, Rotation, Time.deltaTime * damping);
            }
            else
                transform.LookAt(Target);
        }
    }
}
