// Stand-in for the Unity engine (UnityEngine): Transform hierarchy and RectTransform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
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
        /// <summary>
        /// lossyScale is internal in this stub, while Unity makes it public.
        /// </summary>
        internal Vector3 lossyScale { get { return parentT != null ? Vector3.Scale(parentT.lossyScale, lscale) : lscale; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = LP + lrot * Vector3.Scale(lscale, p);
            return parentT != null ? parentT.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lrot) * ((parentT != null ? parentT.InverseTransformPoint(p) : p) - LP);
            return new Vector3(D(v.x, lscale.x), D(v.y, lscale.y), D(v.z, lscale.z));
        }
        public void Rotate(Vector3 eulers) { lrot = lrot * Quaternion.Euler(eulers); }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        List<Transform> Siblings { get { return parentT != null ? parentT.children : go.sceneData.roots.Select(g => g.transform).ToList(); } }
        public int GetSiblingIndex() { return Siblings.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            if (parentT == null) { var r = go.sceneData.roots; r.Remove(go); r.Insert(System.Math.Max(0, System.Math.Min(index, r.Count)), go); return; }
            var c = parentT.children;
            c.Remove(this);
            c.Insert(System.Math.Max(0, System.Math.Min(index, c.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        internal void BecomeRect()
        {
            var r = new RectTransform { go = go, parentT = parentT, children = children, lrot = lrot, lscale = lscale };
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

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchoredPosition;
        internal float z;

        Rect ParentRect { get { return parentT is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); } }
        // anchoredPosition is the pivot's offset from the point the anchors give inside the parent's rectangle.
        internal override Vector3 LP
        {
            get { var a = AnchorRef; return new Vector3(anchoredPosition.x + a.x, anchoredPosition.y + a.y, z); }
            set { var a = AnchorRef; anchoredPosition = new Vector2(value.x - a.x, value.y - a.y); z = value.z; }
        }
        Vector2 AnchorRef
        {
            get
            {
                var pr = ParentRect;
                return new Vector2(pr.x + pr.width * Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), pr.y + pr.height * Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
            }
        }
        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                float w = pr.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = pr.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var pr = ParentRect;
            if (axis == Axis.Horizontal) sizeDelta.x = size - pr.width * (anchorMax.x - anchorMin.x);
            else sizeDelta.y = size - pr.height * (anchorMax.y - anchorMin.y);
        }
        internal Rect WorldRect()
        {
            var r = rect;
            Vector3 a = TransformPoint(new Vector3(r.xMin, r.yMin)), b = TransformPoint(new Vector3(r.xMax, r.yMax));
            return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), System.Math.Abs(b.x - a.x), System.Math.Abs(b.y - a.y));
        }
    }
}
