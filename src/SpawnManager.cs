/*
 * Stores the starting local positions of OldObjects in Start; RespawnObjects destroys the current
 * objects and instantiates each ObjectsToRespawn prefab under _platform at the stored position,
 * writing the new copies back into OldObjects so the next respawn destroys them in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public List<GameObject> OldObjects = new List<GameObject>();
    public List<GameObject> ObjectsToRespawn = new List<GameObject>();
    public List<Vector3> ObjectsPosition = new List<Vector3>();
    public Transform _platform;
    void Start()
    {
        // Runs over ObjectsPosition.Count, so that list must be sized in advance with no more
        // entries than OldObjects; its values are overwritten here.
        for (int i = 0; i < ObjectsPosition.Count; i++)
        {
            ObjectsPosition[i] = OldObjects[i].transform.localPosition;
        }
    }
    
    public void RespawnObjects()
    {
        if (OldObjects.Count != 0)
        {
            for (int i = 0; i < OldObjects.Count; i++)
            {
                Destroy(OldObjects[i]);
            }
        }

        if (ObjectsToRespawn.Count != 0)
        {
            // The three lists line up by index: prefab i goes to ObjectsPosition[i] and replaces
            // OldObjects[i].
            for (int i = 0; i < ObjectsToRespawn.Count; i++)
            {
                GameObject go = Instantiate(ObjectsToRespawn[i], Vector3.zero, Quaternion.identity);
                go.transform.SetParent(_platform);
                go.transform.localPosition = ObjectsPosition[i];
                go.transform.localEulerAngles = Vector3.zero;
                OldObjects[i] = go;
            }    
        }
    }
}
