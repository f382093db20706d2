/*
 * Moves and animates PlayerBody from the public AxisX and AxisY values each frame. X turns the
 * body, Y walks it forward at 60 or backward at 40 times the input and frame time, and both at
 * zero play the idle animation. Update then resets this object's pitch and roll to zero, keeping
 * only its yaw.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float AxisX;
    public float AxisY;
    public Transform PlayerBody;
    public bool Trigger;
    

    [HideInInspector]
    public bool IsGrounded=false;

    private void Start()
    {
        
    }

    private void Update()
    {
        PlayerBasicMovement();
        transform.localRotation = Quaternion.Euler(0, transform.localEulerAngles.y, 0);
    }


    private void PlayerBasicMovement()
    {
       
        //***************** Player Moving Left Right **********************************
        if (AxisX<0)
        {

            // The down axis flips the sign, so AxisX 0.5 turns the body 30 degrees per second in
            // negative yaw.
            PlayerBody.transform.Rotate(Vector3.down * AxisX * Time.deltaTime * 60);
            
        }
        if (AxisX > 0)
        {

            PlayerBody.transform.Rotate(Vector3.down * AxisX * Time.deltaTime * 60);
          
        }


        
        //***************** Player Moving Forward Backward  **********************************
        if (AxisY > 0)
        {

            // && binds tighter than ||, so the holding walk plays only when Trigger is set and the
            // level is 3, 4 or 8.
            if (Trigger==true && GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 3 || (GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 4 && Trigger==true) || GameObject.Find("ScriptManager").GetComponent<LevelManager>().CurrentLevel == 8 && Trigger==true)
            {
                PlayerBody.GetComponent<Animation>().CrossFade("WalkingHolding", 0.3f);
            }
            else
            {
                PlayerBody.GetComponent<Animation>().CrossFade("Walk_Forward", 0.3f);
            }
            PlayerBody.transform.Translate(Vector3.forward * AxisY * Time.deltaTime * 60);
           
        }
        if (AxisY < 0)
        {
            // AxisY is negative here, so the forward vector moves the body backward; -1 gives 40
            // units per second.
            PlayerBody.transform.Translate(Vector3.forward * AxisY * Time.deltaTime * 40);
            PlayerBody.GetComponent<Animation>().CrossFade("Walk_Backward", 0.2f);
         
        }
     
        //***************** Idle Animation when Axis==0  **********************************
        if (AxisX==0 && AxisY==0)
        {
           
            PlayerBody.GetComponent<Animation>().CrossFade("Idle", 0.2f);

            if (IsGrounded)
            {
                PlayerBody.GetComponent<Animation>().CrossFade("Idle", 0.3f);
            }
        }
    }
}
