/*
 * Makes a piece drift away, then removes it. At Start it picks a speed between MinMvSpeed and
 * MaxMvSpeed and a local target up to 0.5 sideways and 1 to 2.5 down. It moves toward that target
 * each frame and destroys its object on arrival.
 */
using UnityEngine;

public class RandomMove : MonoBehaviour
{
    private Vector3 EndPosition;
    private float movementSpeed;
    public float MinMvSpeed;
    public float MaxMvSpeed;


    void Start()
    {
        movementSpeed = Random.Range(MinMvSpeed, MaxMvSpeed);
        EndPosition = transform.localPosition + new Vector3(Random.Range(-0.05f, 0.5f), Random.Range(-1f, -2.5f), Random.Range(-0.05f, 0.5f));
    }

    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition,EndPosition,movementSpeed*Time.deltaTime);

        if(transform.localPosition == EndPosition)
        {
            Destroy(gameObject);
        }
    }
}
