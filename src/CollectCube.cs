/*
 * When a collider named PlayerCharacter enters this trigger, spawns a CollectType image under the
 * canvas, reports a cube to the GameManager and destroys ParentObject.
 */
using UnityEngine;

public class CollectCube : MonoBehaviour
{
    [Header("To Assign :")]
    public GameManager _gameManager;
    public Camera _cam;
    public Canvas _canvas;
    public GameObject CollectType;
    public GameObject ParentObject;

    [Header("Do Not Assign :")]
    private Vector2 WorldToScreen;
    private GameObject newCollectionUIImage;

    void OnTriggerEnter (Collider plyr)
    {
        if (plyr.gameObject.name == ("PlayerCharacter"))
        { 
            // The screen point is read from ParentObject before it is destroyed below.
            WorldToScreen = _cam.WorldToScreenPoint(ParentObject.transform.position);
            newCollectionUIImage = Instantiate(CollectType, WorldToScreen, Quaternion.identity, _canvas.transform);
            
            _gameManager.CubeCollected();
            Destroy (this.ParentObject);
        }
    }
}
