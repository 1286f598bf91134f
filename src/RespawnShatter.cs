/*
 * Spawns a new PrefabShattered as a child of this object, at its local origin with no local
 * rotation; InvokeShatter calls this before destroying the old platform.
 */
using UnityEngine;

public class RespawnShatter : MonoBehaviour
{
    public GameObject PrefabShattered;

    public void RespawnShatterd()
    {
        GameObject Copy = Instantiate(PrefabShattered, Vector3.zero, Quaternion.identity);
        Copy.transform.parent = transform;
        Copy.transform.localPosition = Vector3.zero;
        Copy.transform.localRotation = Quaternion.identity;
    }
}
