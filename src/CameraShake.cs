using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour {
    public Transform camTransform;
    public bool Shake;
    // How long the object should shake for.
    public float shakeDuration = 4;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    /// <summary>
    /// Rest position that the shake offsets are added to. Update refreshes it on every frame
    /// without a shake.
    /// </summary>
    Vector3 origPos = Vector3.zero;
    bool powerShaking;

    // Use this for initialization
    void Start()
    {
        // Waits one second so the camera settles before its local position is recorded.
        StartCoroutine(WaitForCameraStable(1));
        Shake = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Shake)
        {
            ShakeCamera();
        }
        else
        {
            origPos = camTransform.localPosition;
        }
    }

    IEnumerator WaitForCameraStable(float time)
    {

        yield return new WaitForSeconds(time);

        //Reset off-shake transform position
        origPos = camTransform.localPosition;
    }

    /// <summary>
    /// Each call moves the camera to a random point within shakeAmount of origPos. It counts
    /// shakeDuration down by deltaTime times decreaseFactor, so 4 at a factor of 1 lasts 4 seconds.
    /// At zero it returns to origPos.
    /// </summary>
    public void ShakeCamera()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = origPos + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = origPos;
            origPos = camTransform.localPosition;
        }

        // One coroutine per shake.
        if (!powerShaking)
        {
            powerShaking = true;
            StartCoroutine(WaitForPowerShaking(0.7f));
        }
    }

    IEnumerator WaitForPowerShaking(float time)
    {

        yield return new WaitForSeconds(time);

        // After 0.7 s this resets both values to 0.7. After another 0.2 s it zeroes the amount,
        // puts the camera back at rest and clears Shake.
        GetComponent<CameraShake>().shakeAmount = 0.7f;
        GetComponent<CameraShake>().shakeDuration = 0.7f;
        yield return new WaitForSeconds(0.2f);
        GetComponent<CameraShake>().shakeAmount = 0f;
        camTransform.localPosition = origPos;
        powerShaking = false;

        GetComponent<CameraShake>().Shake = false;
    }
}
