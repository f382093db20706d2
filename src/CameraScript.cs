/*
 * Keeps a camera aimed at Target and holds it inside a distance band and a height band. Each
 * LateUpdate runs after objects have moved for the frame. It turns the camera to face the target,
 * stores the measured gap in Distance, and then FollowPlayer pushes the camera away or pulls it in
 * before clamping its height. LinkToPlayer is a separate step that moves the camera closer when a
 * ray from PlayerCam hits something other than the target.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
    public Transform Target;
    public float Distance;
    public float CameraMinimumHeight;
    public float CameraMaximumHeight;
    public float MaxDistance;
    public float MinDistance;
    public Camera PlayerCam;
    public GameObject NameObj;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
        transform.LookAt(Target);
        Distance = Vector3.Distance(Target.position, transform.position);
        FollowPlayer();

    }
    void FollowPlayer()
    {
        // Too close: the camera backs away from the target at 3 units per second, and while its
        // height is below MinDistance it rises toward y = 10 by 0.03 per frame (not per second).
        if (Distance < MinDistance)
        {
            transform.position = Vector3.MoveTowards(transform.position, Target.position, -3f * Time.deltaTime);
            if (transform.position.y < MinDistance)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 10f, transform.position.z), 0.03f);
            }
        }
        // Too far: this moves the camera toward the target at 3 units per second. For example,
        // with deltaTime 0.02 it moves 0.06 units closer. The height nudge below uses the same
        // check as the branch above.
        if (Distance >= MaxDistance)
        {
            transform.position = Vector3.MoveTowards(transform.position, Target.position, 3f * Time.deltaTime);
            if (transform.position.y < MinDistance)
            {
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 10f, transform.position.z), 0.03f);
            }
        }
        // The height clamps run after both moves, so they override them. The camera ends every
        // frame with a height between CameraMinimumHeight and CameraMaximumHeight.
        if (transform.position.y > CameraMaximumHeight)
        {
            transform.position = new Vector3(transform.position.x, CameraMaximumHeight, transform.position.z);
        }
        if (transform.position.y < CameraMinimumHeight)
        {
            transform.position = new Vector3(transform.position.x, CameraMinimumHeight, transform.position.z);
        }
    }

    /// <summary>
    /// Casts a ray 40 units forward from PlayerCam and draws it in blue for 0.5 s. The object it
    /// hits is stored in NameObj. If that object is not the target, the camera steps 0.08 units
    /// toward the target. The step is a fixed amount per call and is not scaled by time.
    /// </summary>
    void LinkToPlayer()
    {
        Debug.DrawRay(PlayerCam.transform.position, PlayerCam.transform.forward * 40, Color.blue, 0.5f);
        RaycastHit hit;
        Physics.Raycast(PlayerCam.transform.position, PlayerCam.transform.forward, out hit, 40);
        NameObj = hit.collider.gameObject;
        if (NameObj != Target.gameObject)
        {
            transform.position = Vector3.MoveTowards(transform.position, Target.position, 0.08f);

        }
    }
}
