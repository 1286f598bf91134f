// Stand-in for the Unity engine: transforms with a real parent/child hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentValue;
        [SerializeField] Vector3 localPositionValue;
        [SerializeField] Quaternion localRotationValue = Quaternion.identity;
        [SerializeField] Vector3 localScaleValue = Vector3.one;

        public Vector3 localPosition
        {
            get => localPositionValue;
            set => localPositionValue = value;
        }

        public Quaternion localRotation
        {
            get => localRotationValue;
            set => localRotationValue = value;
        }

        public Vector3 localScale
        {
            get => localScaleValue;
            set => localScaleValue = value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotationValue.eulerAngles;
            set => localRotationValue = Quaternion.Euler(value);
        }

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value);
        }

        public Transform root => parentValue == null ? this : parentValue.root;

        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
            set => localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
            set => localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            parentValue?.children.Remove(this);
            // A parent that is this transform or one of its descendants is not refused here,
            // unlike Unity, which refuses it; root, position and activeInHierarchy would then
            // recurse without end.
            parentValue = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScaleValue = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPositionValue + localRotationValue * Vector3.Scale(localScaleValue, point);
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotationValue) * (p - localPositionValue);
            return new Vector3(p.x / localScaleValue.x, p.y / localScaleValue.y, p.z / localScaleValue.z);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotationValue = localRotationValue * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
