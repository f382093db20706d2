using UnityEngine;

/// <summary>
/// Chase camera that stays distance behind the target's heading and height above it, with yaw and
/// height damped.
/// </summary>
public class CarFollowCamera : MonoBehaviour
{
    [SerializeField]
    public Transform target;
    [SerializeField]
    public float rotationDamping;
    [SerializeField]
    public float heightDamping;
    [SerializeField]
    public float distance = 10.0f;
    [SerializeField]
    public float height = 5.0f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Without a target the camera stays where it is.
        if (!target)
            return;
        // Calculate the current rotation angles
        float wantedRotation = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        // The damping values scale with deltaTime. A value of 3 at 60 fps closes 5% of the gap
        // each frame.
        float currentRotation = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotation = Mathf.LerpAngle(currentRotation, wantedRotation, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion yawRotation = Quaternion.Euler(0, currentRotation, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Only yaw and height are damped, and x and z follow the target exactly. For example, a
        // yaw of 0 and a distance of 10 put the camera 10 units toward −z from the target.
        transform.position -= yawRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
