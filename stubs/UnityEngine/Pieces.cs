// Stand-in for the Unity engine: plain animation, audio, rendering and camera pieces that record what the scripts ask of them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;

        public int nameHash => Animator.StringToHash(name);
    }

    public class Animator : Behaviour
    {
        public AnimatorControllerParameter[] parameters;
        public string currentState;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
            {
                // The result is a different number from Unity's StringToHash for the same name, so
                // it only matches hashes made by this stub.
                hash = hash * 31 + c;
            }
            return hash;
        }

        public void Play(string stateName)
        {
            currentState = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            // The state is switched at once and the transition time is ignored here, unlike Unity,
            // which blends into the new state over that time.
            currentState = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public bool isPlaying;
        // What this source was asked to play, in order: the stand-in's record for the host.
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }

        public void Play()
        {
            // The flag stays true until Stop is called, unlike Unity, where isPlaying turns false
            // by itself when a non-looping clip ends.
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string name, Vector2 value)
        {
            // Any texture name other than the main one is dropped here, unlike Unity, which stores
            // an offset for each texture property.
            if (name == "_MainTex")
            {
                mainTextureOffset = value;
            }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool enabledValue = true;
        [SerializeField] Material materialValue;
        bool ownMaterial;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public bool enabled
        {
            get => enabledValue;
            set => enabledValue = value;
        }

        // The first read gives this renderer its own copy of the material assigned to it.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    Material shared = materialValue;
                    materialValue = shared == null ? new Material { name = name }
                        : new Material { name = shared.name + " (Instance)", mainTextureOffset = shared.mainTextureOffset };
                    ownMaterial = true;
                }
                return materialValue;
            }
            set
            {
                materialValue = value;
                ownMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
        public float pixelsPerUnit = 100f;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        // A plain linear mapping: the camera looks along +z at the screen's centre.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(pixelWidth / 2f + d.x * pixelsPerUnit, pixelHeight / 2f + d.y * pixelsPerUnit, d.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class ScriptableObject : Object
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent copy = (UnityEvent)System.Activator.CreateInstance(GetType());
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Selectable : Behaviour
    {
        [SerializeField] Image imageValue;
        public bool interactable = true;

        public Image image
        {
            get => imageValue ?? GetComponent<Image>();
            set => imageValue = value;
        }
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
