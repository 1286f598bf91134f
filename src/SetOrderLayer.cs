/*
 * At Start, puts this object's MeshRenderer on the named sorting layer with the given order; an
 * empty name leaves the renderer untouched.
 */
using UnityEngine;

public class SetOrderLayer : MonoBehaviour {
    public string sortingLayerName = string.Empty;
    public int orderInLayer;
    public Renderer MyRenderer;

    void Start ()
    {
        SetSortingLayer();
    }

    void SetSortingLayer ()
    {
        if (sortingLayerName != string.Empty)
        {
            // Whatever was assigned to MyRenderer is replaced by the MeshRenderer on this object.
            MyRenderer = GetComponent<MeshRenderer>();
            MyRenderer.sortingLayerName = sortingLayerName;
            MyRenderer.sortingOrder = orderInLayer;   
        }
    }
}
