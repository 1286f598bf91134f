// Stand-in for the Unity engine: box colliders with overlap messages, raycasts and a plain Rigidbody. No dynamics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool enabledValue = true;
        public bool isTrigger;

        public bool enabled
        {
            get => enabledValue;
            set => enabledValue = value;
        }

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 WorldCenter => transform.TransformPoint(center);

        internal Vector3[] Axes()
        {
            Quaternion r = transform.rotation;
            return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
        }

        internal float[] HalfExtents()
        {
            Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            return new[] { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) };
        }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float scale = mode == ForceMode.Impulse ? 1f / mass
                : mode == ForceMode.VelocityChange ? 1f
                : mode == ForceMode.Acceleration ? Time.fixedDeltaTime
                : Time.fixedDeltaTime / mass;
            // The velocity changes at once and kinematic bodies are not skipped, unlike Unity,
            // which applies the force at the next physics step and ignores it on kinematic bodies.
            velocity += force * scale;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddForce(new Vector3(x, y, z), mode);
        }
    }

    public class Collision
    {
        public readonly Collider collider;

        internal Collision(Collider other)
        {
            collider = other;
        }

        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
        };

        // A layer name that the project uses takes the next free user layer, as the project's settings would hold it.
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i < 0 && names.Count < 32)
            {
                names.Add(layerName);
                i = names.Count - 1;
            }
            return i;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float ContactOffset = 0.01f;
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders()
        {
            List<BoxCollider> list = new List<BoxCollider>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is BoxCollider box && box.enabled && !box.Dead)
                        {
                            list.Add(box);
                        }
                    }
                }
            }
            return list;
        }

        // Enter, Stay and Exit for each pair of overlapping colliders of which at least one has a Rigidbody.
        internal static void Step()
        {
            List<BoxCollider> all = Colliders();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    // Whether a body is kinematic plays no part here, so two kinematic bodies also
                    // get OnCollision messages, unlike Unity, which needs at least one
                    // non-kinematic body for collision messages.
                    if (a.gameObject != b.gameObject && (a.attachedRigidbody != null || b.attachedRigidbody != null)
                        && Overlap(a, b, a.isTrigger || b.isTrigger ? -1e-4f : ContactOffset))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in now)
            {
                Notify(a, b, contacts.Contains((a, b)) || contacts.Contains((b, a)) ? "Stay" : "Enter");
            }
            foreach ((BoxCollider a, BoxCollider b) in contacts)
            {
                if (!now.Contains((a, b)) && !now.Contains((b, a)) && all.Contains(a) && all.Contains(b))
                {
                    Notify(a, b, "Exit");
                }
            }
            contacts = now;
        }

        static void Notify(BoxCollider a, BoxCollider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                EngineHost.Send(a.gameObject, "OnTrigger" + phase, b);
                EngineHost.Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                EngineHost.Send(a.gameObject, "OnCollision" + phase, new Collision(b));
                EngineHost.Send(b.gameObject, "OnCollision" + phase, new Collision(a));
            }
        }

        // Separating-axis test of two oriented boxes apart by less than margin: triggers that only touch do not overlap,
        // solid boxes touch within Unity's default contact offset.
        static bool Overlap(BoxCollider a, BoxCollider b, float margin)
        {
            Vector3[] ua = a.Axes(), ub = b.Axes();
            float[] ea = a.HalfExtents(), eb = b.HalfExtents();
            Vector3 t = b.WorldCenter - a.WorldCenter;
            List<Vector3> axes = new List<Vector3>(ua);
            axes.AddRange(ub);
            foreach (Vector3 x in ua)
            {
                foreach (Vector3 y in ub)
                {
                    Vector3 c = Vector3.Cross(x, y);
                    if (c.sqrMagnitude > 1e-6f)
                    {
                        axes.Add(c.normalized);
                    }
                }
            }
            foreach (Vector3 l in axes)
            {
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    ra += ea[i] * Math.Abs(Vector3.Dot(ua[i], l));
                    rb += eb[i] * Math.Abs(Vector3.Dot(ub[i], l));
                }
                if (Math.Abs(Vector3.Dot(t, l)) >= ra + rb + margin)
                {
                    return false;
                }
            }
            return true;
        }

        // Distance along the ray to the box's surface, or -1 when it misses or starts inside.
        static float Cast(BoxCollider box, Vector3 origin, Vector3 dir)
        {
            Vector3[] u = box.Axes();
            float[] h = box.HalfExtents();
            Vector3 p = origin - box.WorldCenter;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float e = Vector3.Dot(u[i], p), f = Vector3.Dot(u[i], dir);
                if (Math.Abs(f) < 1e-9f)
                {
                    if (Math.Abs(e) > h[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-e - h[i]) / f, t2 = (-e + h[i]) / f;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            return tmin <= tmax && tmin >= 0f ? tmin : -1f;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (BoxCollider box in Colliders())
            {
                float d = Cast(box, origin, dir);
                if (d >= 0f && d <= maxDistance && (layerMask & (1 << box.gameObject.layer)) != 0)
                {
                    hits.Add(new RaycastHit { point = origin + dir * d, distance = d, collider = box });
                }
            }
            // Hits are sorted nearest first here, while Unity's RaycastAll returns them in no set
            // order.
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default;
            return hits.Length > 0;
        }
    }
}
