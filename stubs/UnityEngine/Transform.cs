// Stand-in for UnityEngine.Transform: parent/children and positions (rotation and scale are stored, not applied).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        /// <summary>
        /// These are fixed world axes here, while Unity rotates them by the transform's rotation.
        /// </summary>
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return Vector3.right; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }

        public void Translate(Vector3 translation) { position += translation; }
        /// <summary>
        /// relativeTo is ignored, so Space.Self moves along world axes, unlike Unity.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
        public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }
    }
}
