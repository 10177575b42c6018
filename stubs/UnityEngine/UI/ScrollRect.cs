// Stand-in for the Unity engine UI (UnityEngine.UI): a scroll view that moves its content when dragged or set.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // The content's local position when the scroll rect first sees it is the top-left position (normalized (0, 1)).
    // As in Unity, a drag may pull the content past its ends (normalized below 0 or above 1); it springs back when the drag ends.
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        [field: SerializeField] public RectTransform content { get; set; }
        [field: SerializeField] public RectTransform viewport { get; set; }
        [field: SerializeField] public bool horizontal { get; set; } = true;
        [field: SerializeField] public bool vertical { get; set; } = true;

        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        [NonSerialized] RectTransform originOf;
        [NonSerialized] Vector2 origin, last = new Vector2(float.NaN, float.NaN);
        [NonSerialized] bool dragging;

        Vector2 Offset()
        {
            var p = content.localPosition;
            if (originOf != content) { originOf = content; origin = new Vector2(p.x, p.y); }
            return new Vector2(p.x - origin.x, p.y - origin.y);
        }

        float Hidden(bool y)
        {
            var view = viewport != null ? viewport : transform as RectTransform;
            float c = y ? content.rect.height : content.rect.width;
            float v = view == null ? 0f : y ? view.rect.height : view.rect.width;
            return c - v;
        }

        float Get(bool y)
        {
            if (content == null) return 0f;
            float h = Hidden(y), o = y ? Offset().y : -Offset().x;
            if (Math.Abs(h) < 0.0001f) return o < 0 ? 1f : 0f;
            return y ? 1f - o / h : o / h;
        }

        void Set(bool y, float value)
        {
            if (content == null) return;
            float h = Hidden(y);
            if (Math.Abs(h) < 0.0001f) h = 0f;
            var o = Offset();
            if (y) o.y = (1f - value) * h; else o.x = -value * h;
            Place(o);
        }

        void Place(Vector2 o)
        {
            var p = content.localPosition;
            content.localPosition = new Vector3(origin.x + o.x, origin.y + o.y, p.z);
        }

        void Changed()
        {
            var n = normalizedPosition;
            if (n.x == last.x && n.y == last.y) return;
            last = n;
            onValueChanged.Invoke(n);
        }

        public Vector2 normalizedPosition
        {
            get => new Vector2(Get(false), Get(true));
            set { Set(false, value.x); Set(true, value.y); Changed(); }
        }

        public float verticalNormalizedPosition { get => Get(true); set { Set(true, value); Changed(); } }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragging = isActiveAndEnabled && content != null;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!dragging) return;
            var o = Offset();
            if (horizontal) o.x += eventData.delta.x;
            if (vertical) o.y += eventData.delta.y;
            Place(o);
            Changed();
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!dragging) return;
            dragging = false;
            var o = Offset();
            float hx = Hidden(false), hy = Hidden(true);
            // The content jumps straight back into range here, while Unity eases it back over
            // several frames and keeps it moving with inertia after a drag.
            o.x = hx > 0 ? Math.Clamp(o.x, -hx, 0f) : 0f;
            o.y = hy > 0 ? Math.Clamp(o.y, 0f, hy) : 0f;
            Place(o);
            Changed();
        }
    }
}
