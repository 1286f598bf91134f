/*
 * Turns the level a quarter turn on request and tracks which way it faces. A turn starts from the
 * Z or R key through ControlFreak2, or from RLeft or RRight. Starting a turn sets isRotating,
 * moves the RotPoint pivot onto the platform (Interior) or onto the player, parents the platform
 * to it and starts the tween. RotPoint later calls OnRotateComplete, which unparents the platform
 * and clears the flag. Each frame, GetPlatformFace turns the platform's local yaw into the
 * PlatformDirection string that doors and moving platforms read.
 */
using UnityEngine;
using ControlFreak2;
using Invector.vCharacterController;
using UnityEngine.SceneManagement;

public class RotateLevel : MonoBehaviour
{
    private vThirdPersonController _playerController;
    private PlayerHandle _playerHandle;
    private GameManager _gameManager;
    public Rigidbody m_Rigidbody;
    public RotPoint _rotPoint;
    public Transform Platform;
    public GameObject AllTriggers;
    public bool isRotating;
    public bool Interior;
    public string PlatformDirection;

    void Start()
    {
        // Scene objects named PlayerCharacter and GameManager must exist at Start.
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
        _playerHandle = GameObject.Find("PlayerCharacter").GetComponent<PlayerHandle>();
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        // This runs before the input checks, so on the frame a turn starts PlatformDirection still
        // holds the old facing; it reads Rotating from the next frame on.
        GetPlatformFace();
        if(isRotating == false)
        {
            // Z turns left and R turns right; isRotating blocks any further turn until
            // OnRotateComplete.
            if (CF2Input.GetKeyDown(KeyCode.Z))
            {
                isRotating = true;
                if(Interior)
                {
                    // Interior levels turn about the platform's own position; the others turn
                    // about the player's position.
                    _rotPoint.gameObject.transform.position = Platform.position;
                    // The platform must be parented before Rotate so the tween carries it with the
                    // pivot.
                    Platform.SetParent(_rotPoint.gameObject.transform);
                    _rotPoint.Rotate(RotateDirection.Left);
                }
                else
                {
                   _rotPoint.gameObject.transform.position =  _playerController.gameObject.transform.position;
                    Platform.SetParent(_rotPoint.gameObject.transform);
                    _rotPoint.Rotate(RotateDirection.Left);
                }
            }
        }

        // This is checked again after the Z block, so pressing Z and R in the same frame starts
        // only the left turn.
        if (isRotating == false)
        {
            if (CF2Input.GetKeyDown(KeyCode.R))
            {
                isRotating = true;
                if (Interior)
                {
                    _rotPoint.gameObject.transform.position = Platform.position;
                    Platform.SetParent(_rotPoint.gameObject.transform);
                    _rotPoint.Rotate(RotateDirection.Right);
                }
                else
                {
                    _rotPoint.gameObject.transform.position = _playerController.gameObject.transform.position;
                    Platform.SetParent(_rotPoint.gameObject.transform);
                    _rotPoint.Rotate(RotateDirection.Right);
                }
            }
        }

            if (isRotating == true)
        {
            // During a turn, the triggers are hidden and the rigidbody frozen only if the player
            // is mid-jump and not climbing; otherwise both keep their state until the turn ends.
            if(_playerHandle.IsJumping == true && _playerHandle.IsClimbing == false)
            {
                AllTriggers.SetActive(false);
                m_Rigidbody.isKinematic = true;
            }
        }
        else
        {
           // Outside a turn the triggers are always shown, and the rigidbody stays kinematic only
           // while the player climbs or is dead.
           AllTriggers.SetActive(true);
            if (_playerHandle.IsClimbing == true)
            {
                m_Rigidbody.isKinematic = true;
            }
            else 
            {
                if(_gameManager.PlayerIsDead == true)
                {
                    m_Rigidbody.isKinematic = true;
                }
                else
                {
                    m_Rigidbody.isKinematic = false;
                }
            }
        }
    }

    /// <summary>
    /// Does the same as the Z key branch, for callers outside this class.
    /// </summary>
    public void RLeft()
    {
        if(isRotating == false)
        {
            isRotating = true;
            if (Interior)
            {
                _rotPoint.gameObject.transform.position = Platform.position;
                Platform.SetParent(_rotPoint.gameObject.transform);
                _rotPoint.Rotate(RotateDirection.Left);
            }
            else
            {
                _rotPoint.gameObject.transform.position = _playerController.gameObject.transform.position;
                Platform.SetParent(_rotPoint.gameObject.transform);
                _rotPoint.Rotate(RotateDirection.Left);
            }
        }
    }

    /// <summary>
    /// Does the same as the R key branch, for callers outside this class.
    /// </summary>
    public void RRight()
    {
        if (isRotating == false)
        {
            isRotating = true;
            if (Interior)
            {
                _rotPoint.gameObject.transform.position = Platform.position;
                Platform.SetParent(_rotPoint.gameObject.transform);
                _rotPoint.Rotate(RotateDirection.Right);
            }
            else
            {
                _rotPoint.gameObject.transform.position = _playerController.gameObject.transform.position;
                Platform.SetParent(_rotPoint.gameObject.transform);
                _rotPoint.Rotate(RotateDirection.Right);
            }
        }
    }
    public void OnRotateComplete()
    {
        Platform.SetParent(null);
        isRotating = false;
    }

    private void GetPlatformFace()
    {
        // Only 0, 90, 180 and 270 after rounding match, a yaw just below 360 counting as 0. Any
        // other yaw keeps the last direction.
        int yRot = Mathf.RoundToInt(Platform.localRotation.eulerAngles.y) % 360;
        // During a turn the yaw is ignored; Rotating matches none of the direction checks in
        // OpenDoor or MultiMovePlatform.
        if (isRotating)
        {
            PlatformDirection = "Rotating";
            return;
        }
        switch (yRot)
        {
            // For example, a yaw of 89.6 rounds to 90 and gives Right.
            case 0:
                PlatformDirection = "Front";
                break;
            case 270:
                PlatformDirection = "Left";
                break;
            case 180:
                PlatformDirection = "Back";
                break;
            case 90:
                PlatformDirection = "Right";
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Both freeze methods act only while the player jumps and is not climbing. When no turn is
    /// running, the next Update overwrites the trigger and rigidbody state they set.
    /// </summary>
    public void PlyrFreeze()
    {
        if (_playerHandle.IsJumping == true && _playerHandle.IsClimbing == false)
        {
            AllTriggers.SetActive(false);
            m_Rigidbody.isKinematic = true;
        }
    }

    public void PlyrUnFreeze()
    {
        if (_playerHandle.IsJumping == true && _playerHandle.IsClimbing == false)
        {
            AllTriggers.SetActive(true);
            m_Rigidbody.isKinematic = false;
        }
    }
}
