// Stand-in for the Unity engine (UnityEngine): Transform hierarchy and RectTransform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 lpos;
        internal Quaternion lrot = Quaternion.identity;
        internal Vector3 lscale = Vector3.one;

        internal virtual Vector3 LP { get { return lpos; } set { lpos = value; } }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            var scene = root.gameObject.sceneData;
            if (parentT != null) parentT.children.Remove(this); else scene?.roots.Remove(go);
            parentT = p;
            if (p != null) p.children.Add(this);
            else { go.sceneData = scene ?? Engine.SceneForNew(); go.sceneData.roots.Add(go); }
            if (worldPositionStays)
            {
                rotation = wr; position = wp;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                lscale = new Vector3(D(ws.x, ps.x), D(ws.y, ps.y), D(ws.z, ps.z));
            }
            Engine.Refresh(go);
        }
        static float D(float a, float b) { return b == 0f ? a : a / b; }

        public Vector3 localPosition { get { return LP; } set { LP = value; } }
        public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
        public Vector3 localScale { get { return lscale; } set { lscale = value; } }
        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(LP) : LP; }
            set { LP = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * lrot : lrot; }
            set { lrot = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT != null ? Vector3.Scale(parentT.lossyScale, lscale) : lscale; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public bool hasChanged { get; set; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = LP + lrot * Vector3.Scale(lscale, p);
            return parentT != null ? parentT.TransformPoint(v) : v;
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentT != null ? parentT.InverseTransformPoint(p) : p;
            v = Quaternion.Inverse(lrot) * (v - LP);
            return new Vector3(D(v.x, lscale.x), D(v.y, lscale.y), D(v.z, lscale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
        public Vector3 TransformVector(Vector3 v) { return TransformPoint(v) - TransformPoint(Vector3.zero); }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) lrot = lrot * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
        public void Rotate(float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) lrot = lrot * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void Translate(Vector3 t, Space relativeTo = Space.Self) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }

        public int GetSiblingIndex() { return parentT != null ? parentT.children.IndexOf(this) : go.sceneData.roots.IndexOf(go); }
        public void SetSiblingIndex(int index)
        {
            if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(System.Math.Max(0, System.Math.Min(index, parentT.children.Count)), this); }
            else { var r = go.sceneData.roots; r.Remove(go); r.Insert(System.Math.Max(0, System.Math.Min(index, r.Count)), go); }
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void BecomeRect()
        {
            var r = new RectTransform();
            r.go = go; r.parentT = parentT; r.children = children; r.lrot = lrot; r.lscale = lscale;
            r.LP = LP;
            foreach (var c in children) c.parentT = r;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = r;
            go.components[0] = r;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchoredPosition;
        float z;

        Rect ParentRect { get { return parentT is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); } }
        Vector2 AnchorRef
        {
            get
            {
                var pr = ParentRect;
                return new Vector2(pr.x + pr.width * Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), pr.y + pr.height * Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
            }
        }
        internal override Vector3 LP
        {
            get { var a = AnchorRef; return new Vector3(anchoredPosition.x + a.x, anchoredPosition.y + a.y, z); }
            set { var a = AnchorRef; anchoredPosition = new Vector2(value.x - a.x, value.y - a.y); z = value.z; }
        }
        public Vector3 anchoredPosition3D { get { return new Vector3(anchoredPosition.x, anchoredPosition.y, z); } set { anchoredPosition = value; z = value.z; } }

        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                float w = pr.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = pr.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var pr = ParentRect;
            if (axis == Axis.Horizontal) sizeDelta.x = size - pr.width * (anchorMax.x - anchorMin.x);
            else sizeDelta.y = size - pr.height * (anchorMax.y - anchorMin.y);
        }
        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin); corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax); corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }
    }
}
