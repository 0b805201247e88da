// Stand-in for Unity's Transform: the hierarchy, local and world position, rotation and scale,
// FindChild by path, Rotate and LookAt.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (mParent != null) mParent.children.Remove(this);
                // Only the parent link changes and localPosition, localRotation and localScale are
                // kept, so the world position moves. Unity's parent setter instead keeps the world
                // position, rotation and scale.
                mParent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition); }
            set
            {
                if (mParent == null) { localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
                Vector3 s = mParent.lossyScale;
                localPosition = new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
            }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

        /// <summary>Finds a child by name or by a path such as "a/b", inactive ones too.</summary>
        public Transform FindChild(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>The children, as foreach over a Transform gives them in Unity.</summary>
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
            {
                foreach (Transform t in c.Subtree()) yield return t;
            }
        }
    }
}
