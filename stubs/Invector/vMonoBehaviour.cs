// Stand-in for the Invector third-person controller: only what the game's scripts call.
using System;
using UnityEngine;

namespace Invector
{
    public class vMonoBehaviour : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class vClassHeader : Attribute
    {
        public vClassHeader(string header, string helpBoxText)
        {
        }
    }

    [Serializable]
    public class vThirdPersonCameraState
    {
        public string Name;

        public vThirdPersonCameraState(string name)
        {
            Name = name;
        }
    }
}

namespace Invector.vEventSystems
{
}
