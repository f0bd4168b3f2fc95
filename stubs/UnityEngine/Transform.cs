// Stand-in for UnityEngine.Transform (Unity is not available here): the hierarchy, local and
// world position, rotation and scale, and child lookups by name or path.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition = Vector3.zero;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        internal Transform()
        {
        }

        #region Hierarchy
        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        /// <summary>The new parent keeps the world position, rotation and scale, as in Unity.</summary>
        private void SetParent(Transform pParent)
        {
            if (pParent == mParent) return;
            for (Transform tTrans = pParent; tTrans != null; tTrans = tTrans.mParent)
            {
                if (tTrans == this) return; // a parent can't go below its own child
            }

            bool tWasActive = mGameObject.activeInHierarchy;
            Vector3 tPosition = position;
            Quaternion tRotation = rotation;
            Vector3 tScale = lossyScale;

            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = pParent;
            if (mParent != null) mParent.mChildren.Add(this);

            position = tPosition;
            rotation = tRotation;
            Vector3 tParentScale = mParent == null ? Vector3.one : mParent.lossyScale;
            m_LocalScale = new Vector3(Divide(tScale.x, tParentScale.x), Divide(tScale.y, tParentScale.y), Divide(tScale.z, tParentScale.z));

            bool tIsActive = mGameObject.activeInHierarchy;
            if (tWasActive != tIsActive)
            {
                if (tIsActive) Engine.ActivateHierarchy(mGameObject);
                else Engine.DeactivateHierarchy(mGameObject);
            }
        }

        private static float Divide(float pValue, float pBy)
        {
            return pBy == 0f ? pValue : pValue / pBy;
        }

        public Transform root
        {
            get
            {
                Transform tTrans = this;
                while (tTrans.mParent != null) tTrans = tTrans.mParent;
                return tTrans;
            }
        }

        public int childCount
        {
            get { return mChildren.Count; }
        }

        public Transform GetChild(int pIndex)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws its own "Transform child out of bounds" exception.
            return mChildren[pIndex];
        }

        /// <summary>
        /// A child by name, or a descendant by a path such as "a/b"; inactive ones too.
        /// </summary>
        public Transform Find(string pName)
        {
            if (pName == null) return null;
            Transform tCurrent = this;
            foreach (string tPart in pName.Split('/'))
            {
                if (tPart.Length == 0) continue;
                Transform tNext = null;
                foreach (Transform tChild in tCurrent.mChildren)
                {
                    if (tChild.name == tPart) { tNext = tChild; break; }
                }
                if (tNext == null) return null;
                tCurrent = tNext;
            }
            return tCurrent;
        }

        public bool IsChildOf(Transform pParent)
        {
            for (Transform tTrans = this; tTrans != null; tTrans = tTrans.mParent)
            {
                if (tTrans == pParent) return true;
            }
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            // A foreach here walks a copy of the child list, so children added or removed during
            // the loop don't change it; Unity's enumerator reads the live children by index on
            // each step.
            return mChildren.ToArray().GetEnumerator();
        }
        #endregion

        #region Local space
        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }
        #endregion

        #region World space
        public Vector3 position
        {
            get { return mParent == null ? m_LocalPosition : mParent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? m_LocalRotation : mParent.rotation * m_LocalRotation; }
            set { m_LocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// The product of the scales up the hierarchy (rotation skew is ignored, as Unity's
        /// lossyScale approximates it).
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 tScale = m_LocalScale;
                return mParent == null ? tScale : Vector3.Scale(mParent.lossyScale, tScale);
            }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        /// <summary>Scaled, turned and moved by this object, then by each parent in turn.</summary>
        public Vector3 TransformPoint(Vector3 pPosition)
        {
            Vector3 tPoint = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, pPosition);
            return mParent == null ? tPoint : mParent.TransformPoint(tPoint);
        }

        public Vector3 InverseTransformPoint(Vector3 pPosition)
        {
            Vector3 tPoint = mParent == null ? pPosition : mParent.InverseTransformPoint(pPosition);
            Vector3 tTurnedBack = Quaternion.Inverse(m_LocalRotation) * (tPoint - m_LocalPosition);
            return new Vector3(Divide(tTurnedBack.x, m_LocalScale.x), Divide(tTurnedBack.y, m_LocalScale.y), Divide(tTurnedBack.z, m_LocalScale.z));
        }
        #endregion

        #region Moving
        /// <summary>Turns by Euler angles about the object's own axes.</summary>
        public void Rotate(float pX, float pY, float pZ)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(pX, pY, pZ);
        }

        public void LookAt(Vector3 pWorldPosition)
        {
            LookAt(pWorldPosition, Vector3.up);
        }

        public void LookAt(Vector3 pWorldPosition, Vector3 pWorldUp)
        {
            Vector3 tForward = pWorldPosition - position;
            if (tForward.sqrMagnitude < 1e-10f) return;
            rotation = Quaternion.LookRotation(tForward, pWorldUp);
        }
        #endregion
    }
}
