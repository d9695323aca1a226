// Stand-in for Unity's transforms and cameras: local values, world values through the parents, and a
// plain perspective projection. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
                localScale = _parent == null ? s : Vector3.Scale(s, Inverse(_parent.lossyScale));
            }
        }
        internal void Attach(Transform parent)
        {
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = parent;
            if (parent != null)
                parent.children.Add(this);
        }
        internal virtual void CopyTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position)
                rotation = Quaternion.LookRotation(worldPosition - position);
        }

        static Vector3 Inverse(Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
        }
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
            return Vector3.Scale(Inverse(localScale), Quaternion.Inverse(localRotation) * (inParent - localPosition));
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax, sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // Here this is the x and y of localPosition. Unity measures it from the anchors'
            // reference point instead.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        /// <summary>
        /// The size comes from sizeDelta alone. In Unity the rect also spans the parent's size
        /// between anchorMin and anchorMax, so stretched anchors give a larger rect there.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // This writes sizeDelta directly, whereas Unity subtracts the parent's anchored span
            // so that the rect ends up at the given size.
            if (axis == Axis.Horizontal)
                sizeDelta.x = size;
            else
                sizeDelta.y = size;
        }
        internal override void CopyTo(Transform t)
        {
            base.CopyTo(t);
            RectTransform r = (RectTransform)t;
            r.anchorMin = anchorMin;
            r.anchorMax = anchorMax;
            r.offsetMin = offsetMin;
            r.offsetMax = offsetMax;
            r.sizeDelta = sizeDelta;
            r.pivot = pivot;
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera the canvas overlays the screen: world units are screen pixels.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, 0);
            if (cam != null)
                world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, cam.WorldToScreenPoint(rect.position).z));
            localPoint = rect.InverseTransformPoint(world);
            // This always reports true. Unity returns false when the screen ray misses the
            // rectangle's plane, and it intersects that plane rather than using the depth of the
            // rect's position.
            return true;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }

        float Focal() { return Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float f = Focal() / (p.z == 0 ? 1e-5f : p.z);
            return new Vector3(Screen.width / 2f + p.x * f, Screen.height / 2f + p.y * f, p.z);
        }
        internal bool Sees(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = position.z / Focal();
            return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) * f, (position.y - Screen.height / 2f) * f, position.z));
        }
    }
}
