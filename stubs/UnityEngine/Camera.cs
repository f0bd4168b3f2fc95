// Stand-in for UnityEngine.Camera (Unity is not available here): the settings of a camera and the
// maths between world, viewport and screen points (perspective and orthographic; left-handed, the
// camera looks along its transform.forward); nothing is drawn.

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private bool m_Orthographic;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_Depth;
        [SerializeField] private int m_CullingMask = -1;

        #region Cameras of the scene
        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject tGo in Engine.SceneObjects)
                {
                    if (!tGo.CompareTag("MainCamera") || !tGo.activeInHierarchy) continue;
                    foreach (Camera tCamera in tGo.GetComponents<Camera>())
                    {
                        if (tCamera.m_Enabled) return tCamera;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Settings
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
            set { m_NearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public int cullingMask
        {
            get { return m_CullingMask; }
            set { m_CullingMask = value; }
        }

        /// <summary>Every camera here draws on the whole screen.</summary>
        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }

        public float pixelWidth
        {
            get { return pixelRect.width; }
        }

        public float pixelHeight
        {
            get { return pixelRect.height; }
        }

        /// <summary>Width over height.</summary>
        public float aspect
        {
            get { return pixelWidth / pixelHeight; }
        }
        #endregion

        #region Projection
        /// <summary>Half the width and height of the view at the distance pDepth in front of the camera.</summary>
        private void HalfExtents(float pDepth, out float pHalfWidth, out float pHalfHeight)
        {
            pHalfHeight = m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad) * pDepth;
            pHalfWidth = pHalfHeight * aspect;
        }

        private Vector3 ToLocal(Vector3 pWorld)
        {
            Transform tTrans = transform;
            return Quaternion.Inverse(tTrans.rotation) * (pWorld - tTrans.position);
        }

        private Vector3 ToWorld(Vector3 pLocal)
        {
            Transform tTrans = transform;
            return tTrans.position + tTrans.rotation * pLocal;
        }

        /// <summary>x and y from 0 to 1 across the camera's view, z the distance in front of it.</summary>
        public Vector3 WorldToViewportPoint(Vector3 pPosition)
        {
            Vector3 tLocal = ToLocal(pPosition);
            float tHalfWidth, tHalfHeight;
            HalfExtents(tLocal.z, out tHalfWidth, out tHalfHeight);
            float tX = tHalfWidth != 0f ? (tLocal.x / tHalfWidth + 1f) * 0.5f : 0.5f;
            float tY = tHalfHeight != 0f ? (tLocal.y / tHalfHeight + 1f) * 0.5f : 0.5f;
            return new Vector3(tX, tY, tLocal.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 pPosition)
        {
            float tHalfWidth, tHalfHeight;
            HalfExtents(pPosition.z, out tHalfWidth, out tHalfHeight);
            Vector3 tLocal = new Vector3((pPosition.x * 2f - 1f) * tHalfWidth, (pPosition.y * 2f - 1f) * tHalfHeight, pPosition.z);
            return ToWorld(tLocal);
        }

        /// <summary>x and y in pixels from the screen's bottom left, z the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 pPosition)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(pPosition));
        }

        public Vector3 ScreenToWorldPoint(Vector3 pPosition)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(pPosition));
        }

        public Vector3 ViewportToScreenPoint(Vector3 pPosition)
        {
            Rect tRect = pixelRect;
            return new Vector3(tRect.x + pPosition.x * tRect.width, tRect.y + pPosition.y * tRect.height, pPosition.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 pPosition)
        {
            Rect tRect = pixelRect;
            float tX = tRect.width != 0f ? (pPosition.x - tRect.x) / tRect.width : 0f;
            float tY = tRect.height != 0f ? (pPosition.y - tRect.y) / tRect.height : 0f;
            return new Vector3(tX, tY, pPosition.z);
        }

        /// <summary>The ray from the near plane through the viewport point.</summary>
        public Ray ViewportPointToRay(Vector3 pPosition)
        {
            Vector3 tOrigin = ViewportToWorldPoint(new Vector3(pPosition.x, pPosition.y, m_NearClipPlane));
            Vector3 tDirection = m_Orthographic ? transform.forward : (tOrigin - transform.position).normalized;
            return new Ray(tOrigin, tDirection);
        }

        public Ray ScreenPointToRay(Vector3 pPosition)
        {
            return ViewportPointToRay(ScreenToViewportPoint(pPosition));
        }
        #endregion
    }
}
