/*
 * While StartMoving is set, moves the object in local space toward TopPosition or ButtomPosition
 * and spins it about the world up axis, in the opposite sense when going down; otherwise it turns
 * the object to face Target_LookAt. Movement stops once the object's local height passes the
 * target's.
 */
using UnityEngine;

public class UpDownMove : MonoBehaviour
{
    public float waitingTimeBeforeMoving = 1f;
    public bool IsUpDirection;
    public float MovementSpeed = 3f;
    public float speed = 3f;
    public bool StartMoving = false;
    public Transform TopPosition;
    public Transform ButtomPosition;
    public Transform Target_LookAt;
    public float RotationSpeed;
    public bool Rot_Correction;

    void Update()
    {
        // Rot_Correction is always rewritten from StartMoving here, so a value set elsewhere lasts
        // only until this Update.
        if (StartMoving)
        {
            Rot_Correction = false;
        }
        else
        {
            Rot_Correction = true;
        }        
        
        if (StartMoving)
        {
            if (IsUpDirection)
            {
                if (transform.localPosition.y < TopPosition.localPosition.y)
                {
                    // MoveTowards is limited to Time.deltaTime per frame, so the object travels
                    // one unit per second: a 3-unit rise takes about 3 seconds.
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition,
                        TopPosition.localPosition, Time.deltaTime);
                    // Spins RotationSpeed degrees per second around its own position.
                    transform.RotateAround(transform.position, Vector3.up,  RotationSpeed * Time.deltaTime);
                }
            }
            else
            {
                if (transform.localPosition.y > ButtomPosition.localPosition.y)
                {
                    transform.localPosition = Vector3.MoveTowards(transform.localPosition,
                        ButtomPosition.localPosition, Time.deltaTime);
                    transform.RotateAround(transform.position, Vector3.up,  -RotationSpeed * Time.deltaTime);
                }
            }
        }
        else
        {
            if (Rot_Correction)
            {
                if (IsUpDirection)
                {
                    // Eases toward facing the target: with speed 3 at 60 frames per second, each
                    // frame covers about 5% of the remaining angle.
                    Quaternion _lookRotation = Quaternion.LookRotation(Target_LookAt.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, speed * Time.deltaTime);
                }
                else
                {
                    Quaternion _lookRotation = Quaternion.LookRotation(Target_LookAt.transform.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, speed * Time.deltaTime);
                }
            }
        }
    }
}
