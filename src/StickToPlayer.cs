/*
 * Each physics step places this object at the player's x, the player's y plus YpozVariant, and
 * TheCamera's z; the player is found by the name "PlayerCharacter" in Start.
 */
using UnityEngine;
using Invector.vCharacterController;

public class StickToPlayer : MonoBehaviour
{
    private vThirdPersonController _playerController;
    public Transform TheCamera;
    public float YpozVariant;

    void Start()
    {
        _playerController = GameObject.Find("PlayerCharacter").GetComponent<vThirdPersonController>();
    }

    private void FixedUpdate()
    {
        gameObject.transform.position = new Vector3(_playerController.gameObject.transform.position.x,
            _playerController.gameObject.transform.position.y + YpozVariant, TheCamera.position.z);
    }
}
