/*
 * While a collider tagged EndpointSphere stays inside this trigger, marks path PathNumber of the
 * linked MultiMovePlatform as finished; the flag is never cleared here.
 */
using UnityEngine;

public class MvEndpointCheck : MonoBehaviour
{
    public MultiMovePlatform _multiMovePlatform;
    public int PathNumber;

    private void OnTriggerStay(Collider Other)
    {
        if (Other.gameObject.tag == "EndpointSphere")
        {
            _multiMovePlatform._paths[PathNumber].EndPoinReached = true;
        }
    }
}
