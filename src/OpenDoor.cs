/*
 * Opens a door when any collider enters its trigger, provided the door is still closed and the
 * level faces a direction this door accepts. Each of the four flags is compared with
 * RotateLevel.PlatformDirection, which reads Rotating during a turn, so no door opens mid-turn.
 * Interior doors play the door animation with the door sound. Other doors also need
 * GameManager.CubesCounter of at least 8 and KeyCollected, and play the level-up sound.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    private GameManager _gameManager;
    private RotateLevel _rotateLevel;
    public bool OpenOnFront;
    public bool OpenOnBack;
    public bool OpenOnRight;
    public bool OpenOnLeft;
    public DoorState _doorState;
    public bool Interior;

    void Start()
    {
        // Scene objects named GameManager and Rotate_Level must exist at Start.
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        _rotateLevel = GameObject.Find("Rotate_Level").GetComponent<RotateLevel>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(_doorState.IsDoorOpen == false)
        {
            if(Interior)
            {
                // PlatformDirection holds one value, so at most one of these four blocks fires per
                // entry even when several flags are set.
                if (OpenOnFront)
                {
                    if (_rotateLevel.PlatformDirection == "Front")
                    {
                        _doorState.PlayDoorAnim();
                        SoundManager.instance.OpenDoorSFX();
                    }
                }

                if (OpenOnBack)
                {
                    if (_rotateLevel.PlatformDirection == "Back")
                    {
                        _doorState.PlayDoorAnim();
                        SoundManager.instance.OpenDoorSFX();
                    }
                }

                if (OpenOnRight)
                {
                    if (_rotateLevel.PlatformDirection == "Right")
                    {
                        _doorState.PlayDoorAnim();
                        SoundManager.instance.OpenDoorSFX();
                    }
                }
                if (OpenOnLeft)
                {
                    if (_rotateLevel.PlatformDirection == "Left")
                    {
                        _doorState.PlayDoorAnim();
                        SoundManager.instance.OpenDoorSFX();
                    }
                }
            }
            else
            {
                // For example, 7 cubes with the key opens nothing; 8 or more with the key opens
                // the door once the facing matches.
                if(_gameManager.CubesCounter >= 8 && _gameManager.KeyCollected)
                {
                    if (OpenOnFront)
                    {
                        if (_rotateLevel.PlatformDirection == "Front")
                        {
                            _doorState.PlayDoorAnim();
                            SoundManager.instance.LevelUpSFX();
                        }
                    }
                    if (OpenOnBack)
                    {
                        if (_rotateLevel.PlatformDirection == "Back")
                        {
                            _doorState.PlayDoorAnim();
                            SoundManager.instance.LevelUpSFX();
                        }
                    }
                    if (OpenOnRight)
                    {
                        if (_rotateLevel.PlatformDirection == "Right")
                        {
                            _doorState.PlayDoorAnim();
                            SoundManager.instance.LevelUpSFX();
                        }
                    }
                    if (OpenOnLeft)
                    {
                        if (_rotateLevel.PlatformDirection == "Left")
                        {
                            _doorState.PlayDoorAnim();
                            SoundManager.instance.LevelUpSFX();
                        }
                    }
                }
            }
        }
    }
}
