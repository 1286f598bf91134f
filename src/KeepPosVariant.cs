/*
 * Each LateUpdate, makes this object follow _Platform. Its z becomes the platform's z plus the z
 * it had at Start. Its x does the same only when KeepX is set; otherwise x and y stay as they are.
 */
using UnityEngine;

public class KeepPosVariant : MonoBehaviour
{
    public bool KeepX;
    public float _zVariant;
    public float _xVariant;
    public Transform _Platform;

    void Start()
    {
        _zVariant = transform.position.z;
        _xVariant = transform.position.x;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so a platform moved in Update this frame is followed at
    /// once.
    /// </summary>
    void LateUpdate()
    {
        if (KeepX)
        {
            transform.position = new Vector3(_xVariant + _Platform.transform.position.x, transform.position.y,
            _zVariant + _Platform.transform.position.z);
        }
        else
        {
           transform.position = new Vector3(transform.position.x, transform.position.y,
            _zVariant + _Platform.transform.position.z); 
        }
    }

}
