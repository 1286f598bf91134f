/*
 * Glides a spawned pickup image toward the GameManager's cube or key target and destroys it once
 * it is near enough.
 */
using UnityEngine;

public class PickUpUIMove : MonoBehaviour
{
    private RectTransform targetPosition;
    private Vector2 currentPosition;
    private RectTransform objTrans;
    private float distanceToTarget;
    public float closeEnough;
    
    [Range(0.001f,1000f)]
    public float Speed = 1f;

    public string ObjectType;
    private GameManager _gameManager;

    void Start()
    {
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (ObjectType == "Cube")
        {
            targetPosition = _gameManager.CubetargetPosition;
        }
        else
        {
            targetPosition = _gameManager.KeytargetPosition;
        }
        
        objTrans = GetComponent<RectTransform>();
        currentPosition = objTrans.position;
    }

    void Update()
    {
        // Each frame covers Speed times deltaTime of the remaining gap, e.g. Speed 5 at 0.02 s
        // moves 10%; a product of 1 or more snaps to the target.
        objTrans.position = Vector2.Lerp (currentPosition, targetPosition.position, Speed * Time.deltaTime);
        currentPosition = objTrans.position;

        distanceToTarget = Vector2.Distance(currentPosition, targetPosition.position);
    }

    void LateUpdate()
    {
        // With closeEnough at zero or below the image is never destroyed, since the distance
        // cannot be negative.
        if(distanceToTarget < closeEnough)
        {
            Destroy(gameObject);
        }
    }
}
