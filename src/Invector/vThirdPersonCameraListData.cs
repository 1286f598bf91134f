/*
 * Serializable data holders: a per-renderer record of original and fade materials with their
 * alphas, a ScriptableObject listing named third-person camera states, and a named look point with
 * position, angles and a free-rotation flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Invector
{
    [System.Serializable]
    public class FadeMaterials
    {
        public Renderer renderer;
        public Material[] originalMaterials;
        public Material[] fadeMaterials;
        public float[] originalAlpha;
    }

    [System.Serializable]
    public class vThirdPersonCameraListData : ScriptableObject
    {
        [SerializeField]
        public string Name;
        [SerializeField]
        public List<vThirdPersonCameraState> tpCameraStates;
        public vThirdPersonCameraListData()
        {
            // Every new list starts with one state named Default.
            tpCameraStates = new List<vThirdPersonCameraState>();
            tpCameraStates.Add(new vThirdPersonCameraState("Default"));
        }
    }
    [System.Serializable]
    public class LookPoint
    {
        public string pointName;
        public Vector3 positionPoint;
        public Vector3 eulerAngle;
        public bool freeRotation;
    }
}
