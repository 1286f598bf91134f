/*
 * While any collider stays in this trigger, snaps the player's z to TargetPoint's z, but only when
 * the level's PlatformDirection matches: Front or Back when MoveOnFrontOrBack is set, Left or
 * Right otherwise.
 */
using Invector.vCharacterController;
using UnityEngine;

public class ZMove : MonoBehaviour
{
    vThirdPersonController _playerController;
    public GameObject TargetPoint;
    private RotateLevel _rotateLevel;
    public bool MoveOnFrontOrBack;

    void Start()
    {
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
    }

    /// <summary>
    /// The other collider's tag is not checked, so any object staying in the trigger causes the
    /// player to be snapped.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (MoveOnFrontOrBack)
        {
            if (_rotateLevel.PlatformDirection == "Front" || _rotateLevel.PlatformDirection == "Back")
            {
                _playerController.transform.position = new Vector3(_playerController.transform.position.x,
                    _playerController.transform.position.y, TargetPoint.transform.position.z);
            }
        }
        else
        {
            if (_rotateLevel.PlatformDirection == "Left" || _rotateLevel.PlatformDirection == "Right")
            {
                _playerController.transform.position = new Vector3(_playerController.transform.position.x,
                    _playerController.transform.position.y, TargetPoint.transform.position.z);
            }
        }
    }
}
