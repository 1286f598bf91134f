using UnityEngine;

/// <summary>
/// Trigger that parents ThePlayer under a connector on this object while the player stays inside.
/// </summary>
public class PlayerSetParent : MonoBehaviour
{
    public Transform ThePlayer;
    public Transform Platform;
    public GameObject emptyObject;

    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Runs every physics step for any collider inside, but only the player is parented; it never
    /// unparents.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.transform != ThePlayer)
        {
            return;
        }
        if (emptyObject == null)
        {
            emptyObject = new GameObject();
            emptyObject.transform.position = this.transform.position;
        }
        emptyObject.name = "PlayerConnector";
        emptyObject.transform.parent = this.transform;
        // Inverse scale keeps the player's size under this object; zero scale on an axis would
        // divide by zero.
        emptyObject.transform.localScale = new Vector3(1f / this.transform.localScale.x, 1f / this.transform.localScale.y, 1f / this.transform.localScale.z);
        emptyObject.transform.localRotation = Quaternion.Inverse(transform.localRotation);

        ThePlayer.SetParent(emptyObject.transform);
    }

}
