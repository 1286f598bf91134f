/*
 * Tracks the third-person player's movement state each frame and keeps the player aligned on the
 * depth (z) axis of a level seen from the side. Update copies the grounded, airborne, input and
 * falling state from the Invector controller and casts forward rays for obstacles and pushable
 * objects. It then casts along z against the RayTrigger and Obstacles layers and moves the player
 * to a trigger's z, either while casting is allowed or while walking into an obstacle. LateUpdate
 * reads the free-climb drag state, so Update sees the previous frame's climbing flag. A collision
 * with a moving platform parents the player under a connector object that follows the platform.
 */
using UnityEngine;

public class PlayerHandle : MonoBehaviour
{
    public bool IsJumping;
    public bool IsOnGround;
    public bool IsMoving;
    public bool ObstacleDetected;
    public bool IsPlayerFalling;
    public bool IsCastAllowed;
    public bool IsFacingPushable;
    public bool IsClimbing;
    /// <summary>
    /// The connector is created on the first moving-platform contact and destroyed when the player
    /// leaves the platform.
    /// </summary>
    [HideInInspector] public GameObject emptyObject;
    public Transform TheCamera;

    public GameObject ObstacleRayPointRight;
    public GameObject ObstacleRayPointLeft;

    public GameObject DownRayPoz;
    public GameObject StartPoz1;
    public GameObject StartPoz2;

    public GameObject ButtomJumpRay;

    public Transform Platform;

    public float obstacleDetectDistance;
    public float MovingPlatformDistance;
    Invector.vCharacterController.vThirdPersonController _playerController;
    Invector.vCharacterController.vActions.vFreeClimb _vfreeClimb;

    GameManager _gameManager;

    void Start()
    {
        _playerController = GetComponent<Invector.vCharacterController.vThirdPersonController>();
        _vfreeClimb = GetComponent<Invector.vCharacterController.vActions.vFreeClimb>();
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        IsOnGround = _playerController.isGrounded;
        IsJumping = _playerController.isInAirborne;

        // Being airborne counts as moving even with no input, so a jump alone can trigger the
        // position snap below.
        if (IsJumping || _playerController.input.x != 0 || _playerController.input.y != 0 || _playerController.input.z != 0)
        {
            IsMoving = true;
        }
        else
        {
            IsMoving = false;
        }

        IsCastAllowed = _playerController.AllowCasting;

        IsPlayerFalling = _playerController.IsFalling;



        CastObstacleDetector();

        if (IsCastAllowed  && _playerController.enabled == true)
        {
            CastOnJumpFind();
        }

        // IsClimbing was set in the previous LateUpdate, so on the first frame of a climb the snap
        // can still run.
        if (IsMoving && ObstacleDetected && !IsClimbing)
        {
            CastPositionFinder();
        }

    }

    void LateUpdate(){
        IsClimbing = _vfreeClimb.dragInfo.inDrag;
    }

    /*================================================================================*/
    public void CastObstacleDetector()
    {
        Vector3 forwardLeft = ObstacleRayPointLeft.transform.TransformDirection(Vector3.forward);
        Vector3 forwardRight = ObstacleRayPointRight.transform.TransformDirection(Vector3.forward);

        Ray RayobstacleLeft = new Ray(ObstacleRayPointLeft.transform.position, forwardLeft);
        Ray RayobstacleRight = new Ray(ObstacleRayPointRight.transform.position, forwardLeft);

        Debug.DrawRay(ObstacleRayPointLeft.transform.position, forwardLeft * obstacleDetectDistance, Color.cyan);
        Debug.DrawRay(ObstacleRayPointRight.transform.position, forwardRight * obstacleDetectDistance, Color.cyan);


        RaycastHit hitLeft;
        RaycastHit hitRight;
        // The right ray is cast only when the left one finds no obstacle; a hit tagged obstacles
        // on either ray sets the flag.
        if ((Physics.Raycast(RayobstacleLeft, out hitLeft, obstacleDetectDistance) && hitLeft.collider.tag == "obstacles")
            || (Physics.Raycast(RayobstacleRight, out hitRight, obstacleDetectDistance) && hitRight.collider.tag == "obstacles"))
        {
            ObstacleDetected = true;
        }
        else
        {
            ObstacleDetected = false;
        }
        // Direction comes from the left ray point's world forward x, which is about ±1 when facing
        // sideways and about 0 when facing into depth.
        GetPlayerDirection(forwardLeft.x);

        // get if player is facing pushable object
        if (Physics.Raycast(RayobstacleLeft, out hitLeft, obstacleDetectDistance) && hitLeft.collider.tag == "Pushable")
        {
            // If forward x is exactly 0, neither branch runs and the flag keeps its previous
            // value.
            if (forwardLeft.x > 0)
            {
                if (_playerController.input.x > 0)
                {
                    IsFacingPushable = true;
                }
                else
                {
                    IsFacingPushable = false;
                }
            }

            if (forwardLeft.x < 0)
            {
                if (_playerController.input.x < 0)
                {
                    IsFacingPushable = true;
                }
                else
                {
                    IsFacingPushable = false;
                }
            }
        }
        else
        {
            IsFacingPushable = false;
        }
    }
    /*================================================================================*/
    public void CastPositionFinder()
    {



        // Only the z of the player's position is replaced; x and y stay as they are.
        Vector3 fwd, fwd2;
        Vector3 posConvert = this.transform.position;
        fwd = StartPoz1.transform.position + new Vector3(0, 0, -90) * 1000;
        fwd2 = StartPoz2.transform.position + new Vector3(0, 0, 90) * 1000;

        // Each start point is cast along z, up to 1000 units, once against the RayTrigger layer
        // and once against the Obstacles layer.
        RaycastHit[] hits = Physics.RaycastAll(StartPoz1.transform.position, fwd, 1000, LayerMask.GetMask("RayTrigger"));
        RaycastHit[] hits2 = Physics.RaycastAll(StartPoz2.transform.position, fwd2, 1000, LayerMask.GetMask("RayTrigger"));

        RaycastHit[] hitsObs = Physics.RaycastAll(StartPoz1.transform.position, fwd, 1000, LayerMask.GetMask("Obstacles"));
        RaycastHit[] hitsObs2 = Physics.RaycastAll(StartPoz2.transform.position, fwd2, 1000, LayerMask.GetMask("Obstacles"));

        Debug.DrawLine(StartPoz1.transform.position, fwd, Color.black);
        Debug.DrawLine(StartPoz2.transform.position, fwd2, Color.red);
        // The StartPoz1 side takes priority; StartPoz2 is tried only when the first cast hits no
        // trigger.
        if (hits.Length > 0)
        {
            /*Get the first hit */
            RaycastHit hit = hits[0];
            if (hitsObs.Length > 0)
            {
                /*Get the last hit ifitsObs */
                RaycastHit hitObs = hitsObs[hitsObs.Length - 1];
                // With an obstacle on the same ray, the snap happens only if the obstacle is
                // farther from z 0 than the trigger. A trigger at z 2 with an obstacle at z -5
                // snaps to 2, but an obstacle at z 1 blocks the snap.
                if (Mathf.Abs(hitObs.point.z) > Mathf.Abs(hit.point.z))
                {
                    posConvert.z = hit.point.z;
                    transform.position = posConvert;
                }

            }
            else
            {
                posConvert.z = hit.point.z;
                transform.position = posConvert;
            }
        }

        else if (hits2.Length > 0)
        {
            RaycastHit hit2 = hits2[0];
            if (hitsObs2.Length > 0)
            {
                RaycastHit hitObs2 = hitsObs2[hitsObs2.Length - 1];
                if (Mathf.Abs(hitObs2.point.z) > Mathf.Abs(hit2.point.z))
                {
                    posConvert.z = hit2.point.z;
                    transform.position = posConvert;
                }
            }
            else
            {
                posConvert.z = hit2.point.z;
                transform.position = posConvert;
            }
        }

    }

    /*================================================================================*/
    public void CastOnJumpFind()
    {
        Vector3 fwd;
        Vector3 posConvert = this.transform.position;
        fwd = ButtomJumpRay.transform.position + new Vector3(0, 0, 90) * 1000;

        RaycastHit[] hits = Physics.RaycastAll(ButtomJumpRay.transform.position, fwd, 1000, LayerMask.GetMask("RayTrigger"));

        RaycastHit[] hitsObs = Physics.RaycastAll(ButtomJumpRay.transform.position, fwd, 1000, LayerMask.GetMask("Obstacles"));

        Debug.DrawLine(ButtomJumpRay.transform.position, fwd, Color.yellow);

        // With no obstacle on the ray, one trigger gives its hit z, and two or more give the lower
        // transform z of the first two hits.
        if (hitsObs.Length == 0)
        {

            if (hits.Length == 1)
            {
                RaycastHit hit = hits[0];
                posConvert.z = hit.point.z;
                transform.position = posConvert;

            }
            else if (hits.Length > 1)
            {
                posConvert.z = GetClosestRay(hits[0].transform, hits[1].transform);
                transform.position = posConvert;
            }
        }
        else if (posConvert.z > hitsObs[0].point.z)
        {
            if (hits.Length == 1)
            {
                RaycastHit hit = hits[0];
                posConvert.z = hit.point.z;
                transform.position = posConvert;

            }
            else if (hits.Length > 1)
            {
                posConvert.z = GetFarestRay(hits[0].transform, hits[1].transform);
                transform.position = posConvert;
            }
        }
        else
        {
            // Otherwise a lone trigger is used only if it lies below the obstacle's z; with two or
            // more, the lower one is taken without that check.
            if (hits.Length == 1)
            {
                RaycastHit hit = hits[0];
                if (hit.point.z < hitsObs[0].point.z)
                {
                    posConvert.z = hit.point.z;
                    transform.position = posConvert;
                }
            }
            else if (hits.Length > 1)
            {
                posConvert.z = GetClosestRay(hits[0].transform, hits[1].transform);
                transform.position = posConvert;
            }

        }


    }
    /*================================================================================*/
    void GetPlayerDirection(float forwardx)
    {
        // Forward x in [0.98, 1.1] means Right and [-1.1, -0.98] means Left. A value near 0 picks
        // Back or Front from input z, and anything else is Unknown.
        if (0.98 <= forwardx && forwardx <= 1.1)
        {
            _playerController.PlayerDirection = "Right";
        }
        else if (-1.1 <= forwardx && forwardx <= -0.98)
        {
            _playerController.PlayerDirection = "Left";
        }
        else if (forwardx < 0.05f && forwardx > -0.05f)
        {
            // With zero input z while facing into depth, PlayerDirection keeps its last value.
            if (_playerController.input.z > 0)
            {
                _playerController.PlayerDirection = "Back";
            }
            else if (_playerController.input.z < 0)
            {
                _playerController.PlayerDirection = "Front";
            }
        }
        else
        {
            _playerController.PlayerDirection = "Unknown";
        }

    }

    /*================================================================================*/

    float GetClosestRay(Transform Obj1, Transform Obj2)
    {
        float rayZ = 0;
        // Both offsets subtract the same camera z, so this equals comparing raw z. A camera at -10
        // with objects at 2 and 5 gives offsets 12 and 15 and returns 2; a tie returns Obj2.
        float zOffset1 = Obj1.position.z - TheCamera.position.z;
        float zOffset2 = Obj2.position.z - TheCamera.position.z;

        if (zOffset1 < zOffset2)
        {
            rayZ = Obj1.transform.position.z;
        }
        else
        {
            rayZ = Obj2.transform.position.z;
        }

        return rayZ;
    }

    float GetFarestRay(Transform Obj1, Transform Obj2)
    {
        float rayZ = 0;
        float zOffset1 = Obj1.position.z - TheCamera.position.z;
        float zOffset2 = Obj2.position.z - TheCamera.position.z;

        // This mirrors GetClosestRay, so the larger z wins (5 in the same example) and a tie
        // returns Obj1.
        if (zOffset1 < zOffset2)
        {
            rayZ = Obj2.transform.position.z;
        }
        else
        {
            rayZ = Obj1.transform.position.z;
        }
        return rayZ;
    }

    /*================================================================================= */

    void OnCollisionEnter(Collision MVObject)
    {
        // The connector is made once at the platform's position and then reused. Its inverse scale
        // keeps the player's world scale, so a platform scale of (2, 1, 4) gives a connector scale
        // of (0.5, 1, 0.25).
        if (MVObject.gameObject.tag == "MovingPlatform")
        {
            _playerController.IsOnMovingPlatform = true;

            if (emptyObject == null)
            {
                emptyObject = new GameObject();
                emptyObject.transform.position = MVObject.transform.position;
            }
            emptyObject.name = "PlatformPlayerConnector";
            emptyObject.transform.parent = MVObject.transform;
            emptyObject.transform.localScale = new Vector3(1f / MVObject.transform.localScale.x, 1f / MVObject.transform.localScale.y, 1f / MVObject.transform.localScale.z);
            // The inverse rotation cancels the platform's rotation the same way.
            emptyObject.transform.localRotation = Quaternion.Inverse(MVObject.transform.localRotation);

            // Parenting to the connector instead of the platform lets the player move with the
            // platform without taking on its scale.
            transform.SetParent(emptyObject.transform);
        }

    }

    void OnCollisionExit(Collision MVObject)
    {
        // Unparenting happens only if the player's current parent is the connector, so leaving a
        // platform while parented elsewhere leaves the hierarchy alone.
        if (MVObject.gameObject.tag == "MovingPlatform" && emptyObject != null && transform.parent.name == "PlatformPlayerConnector")
        {
            _playerController.IsOnMovingPlatform = false;

            transform.SetParent(null);
            // Once destroyed, the connector reference compares equal to null, so the next platform
            // contact creates a new one.
            Destroy(emptyObject);
        }

    }
    /*================================================================================= */
}
