// Stand-in for the Unity engine UI (UnityEngine, UnityEngine.UI): canvases and graphics kept as data.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum HorizontalWrapMode { Wrap }
    public enum VerticalWrapMode { Overflow }

    public class Canvas : Behaviour
    {
        [field: SerializeField] public Camera worldCamera { get; set; }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null) root = c;
                }
                return root;
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        /// <summary>
        /// alpha is only stored here, because Graphic.Drawn and Shows never look at it, while Unity
        /// fades everything under the group.
        /// </summary>
        [field: SerializeField] public float alpha { get; set; } = 1f;
    }

    public static class RectTransformUtility
    {
        // Overlay canvases: screen points are world points.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam is ignored and true always comes back, while Unity projects through the camera
            // for canvases that are not overlays and can return false.
            var p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            localPoint = new Vector2(p.x, p.y);
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        [field: SerializeField] public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        [field: SerializeField] public float matchWidthOrHeight { get; set; }
    }

    public abstract class Graphic : UIBehaviour
    {
        [field: SerializeField] public virtual Color color { get; set; } = Color.white;
        [field: SerializeField] public virtual Material material { get; set; }
        [field: SerializeField] public bool raycastTarget { get; set; } = true;

        public Canvas canvas => GetComponentInParent<Canvas>();
        public RectTransform rectTransform => transform as RectTransform;

        protected bool Drawn() => Drawn(this);

        // Drawn when active and enabled and its nearest canvas is enabled.
        internal static bool Drawn(Behaviour b)
        {
            if (!b.isActiveAndEnabled) return false;
            var c = b.GetComponentInParent<Canvas>();
            return c == null || c.enabled;
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic, IShown
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [SerializeField] float m_FillAmount = 1f;

        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Clamp(value, 0f, 1f); }

        public string Shows()
        {
            if (!Drawn() || sprite == null) return null;
            var tex = sprite.texture;
            var shown = string.IsNullOrEmpty(sprite.name) && tex != null ? tex.name : sprite.name;
            if (string.IsNullOrEmpty(shown) && tex != null) shown = "texture " + tex.width + "x" + tex.height;
            if (tex != null && tex.written) shown += " " + tex.Hex((sprite.rect.x + sprite.rect.width / 2) / tex.width, (sprite.rect.y + sprite.rect.height / 2) / tex.height);
            return color == Color.white ? shown : shown + " tinted " + string.Format("#{0:X2}{1:X2}{2:X2}", (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255));
        }
    }

    public class Text : MaskableGraphic, IShown
    {
        [SerializeField] string m_Text = string.Empty;

        public virtual string text { get => m_Text; set => m_Text = value ?? string.Empty; }
        [field: SerializeField] public HorizontalWrapMode horizontalOverflow { get; set; }
        [field: SerializeField] public VerticalWrapMode verticalOverflow { get; set; }

        public string Shows() => Drawn() ? text : null;
    }

    /// <summary>
    /// The layout groups have no members here and move no children, unlike Unity's, which set their
    /// children's rectangles.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour { }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { }

    public class LayoutElement : UIBehaviour
    {
        [field: SerializeField] public float minHeight { get; set; } = -1f;
    }
}
