/*
 * Moves a platform along a chain of waypoint paths while the player stands on it. Update moves
 * toward currentTarget and advances PointIndex on arrival. A path stops once its EndPoinReached
 * flag is set from outside, for example by MvEndpointCheck. Switching to the next path waits for
 * RotateLevel.PlatformDirection: paths with JumpOnFrontOrBack switch on Front or Back, the others
 * on Left or Right. On a switch the platform jumps to the next path's first point and heads for
 * its second; the last path never switches.
 */
using System.Collections.Generic;
using UnityEngine;
using Invector.vCharacterController;

public class MultiMovePlatform : MonoBehaviour
{
    private RotateLevel _rotateLevel;

    [System.Serializable]
    public class Paths
    {
        public List<Transform> PathPoints = new List<Transform>();
        public bool EndPoinReached;
        public bool JumpOnFrontOrBack;
    }
    public Paths[] _paths;

    private Transform currentTarget;

    public bool CanSwitch;
    private int CurrentPath;
    public int PointIndex;
    public float speed;
    public bool CanMove = true;
    public bool Moving;

    void Start()
    {
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
        // The first target is the point at PointIndex itself, so the platform first moves onto
        // that point before heading on.
        currentTarget = _paths[CurrentPath].PathPoints[PointIndex];
    }

    void Update()
    {
        if (_paths[CurrentPath].JumpOnFrontOrBack)
        {
            if (_rotateLevel.PlatformDirection == "Front" || _rotateLevel.PlatformDirection == "Back")
            {
                CanSwitch = true;
                if (_paths[CurrentPath].EndPoinReached)
                {
                    ResetPath();
                }
            }
            else
            {
                CanSwitch = false;
            }
        }
        else
        {
            if (_rotateLevel.PlatformDirection == "Left" || _rotateLevel.PlatformDirection == "Right")
            {
                CanSwitch = true;
                if (_paths[CurrentPath].EndPoinReached)
                {
                    ResetPath();
                }
            }
            else
            {
                CanSwitch = false;
            }
        }
        if (!_paths[CurrentPath].EndPoinReached && Moving && CanMove)
        {
          // MoveTowards returns the target itself once it is within one step, so this comparison
          // turns true on arrival.
          if (transform.position != currentTarget.position)
            {

                MovePlatform();
            }
            else
            {
                NextPosition();
            }
        }
    }

    private void ResetPath()
    {
        // This holds only when a next path exists; with 3 paths, only indices 0 and 1 switch.
        if (CurrentPath <= _paths.Length - 2)
        {
            if (CanSwitch)
            {
                CanMove = true;
                CurrentPath++;
                PointIndex = 0;
                transform.position = _paths[CurrentPath].PathPoints[PointIndex].position;
                // The next path needs at least two points, since its first target is index 1.
                currentTarget = _paths[CurrentPath].PathPoints[PointIndex + 1];
            }
            else
            {
                CanMove = false;
            }
        }
    }

    private void MovePlatform()
    {
        transform.position = Vector3.MoveTowards(transform.position, currentTarget.position, speed * Time.deltaTime);
    }

    public void NextPosition()
    {
        // PointIndex can reach Count, one past the last point. For example, with 3 points, index 2
        // becomes 3, and the target stays on the last point, where the platform waits for
        // EndPoinReached.
        if (PointIndex < _paths[CurrentPath].PathPoints.Count)
        {
            PointIndex++;
        }

        if (PointIndex < _paths[CurrentPath].PathPoints.Count)
        {
            currentTarget = _paths[CurrentPath].PathPoints[PointIndex];
        }
    }

    /// <summary>
    /// Moving follows player contact, so the platform halts while the player is off it.
    /// </summary>
    private void OnCollisionStay(Collision Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            Moving = true;
        }
    }

    private void OnCollisionExit(Collision Other)
    {
        if (Other.gameObject.tag == "Player")
        {
            Moving = false;
        }
    }
}
