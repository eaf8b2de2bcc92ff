// A plain stand-in for the Unity engine: the transform tree (scale does not carry into positions).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Write-only in this stub; Unity's eulerAngles can also be read.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 right => rotation * Vector3.right;

        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            if (worldPosition != position)
            {
                rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
            }
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>
        /// A root transform has a null parent, so this throws here, while Unity reorders it among
        /// the scene's root objects.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            var siblings = parent.children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    /// <summary>
    /// Empty in this stub; Unity's RectTransform adds anchors, pivot and rect size.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
