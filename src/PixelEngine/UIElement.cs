/*
 * Layout runs in two passes driven by PixUserInterface. Measure works out each element's
 * DesiredSize from its content, padding and any set size. Arrange then places the element in a
 * slot given by its parent and sets its outer and content rectangles, after which
 * UpdateContentLayout lets containers arrange their children. Drawing visits children in list
 * order, so later children cover earlier ones, while touch and gesture routing walks them in
 * reverse so the topmost gets the first chance. Subclasses supply content size, children, drawing
 * and input handling through the virtual members.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Base UI element. Width/Height of 0 size the element to its content; padding insets the
    /// content, except on an Absolute axis, where it is the offset inside the parent.
    /// </summary>
    public class UIElement
    {
        /// <summary>
        /// The area inside the padding, which subclasses draw into and arrange children in.
        /// </summary>
        protected UILayout contentLayout = new UILayout();
        /// <summary>
        /// The outer area including padding, used for the background and for hit testing.
        /// </summary>
        private UILayout layout = new UILayout();

        public UIElement()
        {
            Visible = true;
            Alpha = 1f;
        }

        public UILayout ContentLayout
        {
            get { return contentLayout; }
        }

        public float Width { get; set; }
        public float Height { get; set; }
        public PixColor BackgroundColor { get; set; }
        public EHorizontalAlignment HorizontalAlignment { get; set; }
        public EVerticalAlignment VerticalAlignment { get; set; }
        public float HorizontalPadding { get; set; }
        public float VerticalPadding { get; set; }
        public bool Visible { get; set; }
        public float Alpha { get; set; }
        /// <summary>
        /// When set, a touch or gesture inside the element stops here even if nothing handled it.
        /// </summary>
        public bool AbsorbAllInput { get; set; }

        internal UILayout Layout
        {
            get { return layout; }
        }

        internal Vector2 DesiredSize { get; private set; }

        internal virtual IEnumerable<UIElement> Elements
        {
            get { return Enumerable.Empty<UIElement>(); }
        }

        internal virtual Vector2 MeasureContent()
        {
            return Vector2.Zero;
        }

        internal Vector2 Measure()
        {
            Vector2 content = MeasureContent();
            float hp = HorizontalAlignment == EHorizontalAlignment.Absolute ? 0 : HorizontalPadding;
            float vp = VerticalAlignment == EVerticalAlignment.Absolute ? 0 : VerticalPadding;
            // A set size wins; otherwise the size is the content plus padding on both sides. Text
            // measuring 50×10 with padding 4 gives 58×18.
            DesiredSize = new Vector2(Width > 0 ? Width : content.X + 2 * hp, Height > 0 ? Height : content.Y + 2 * vp);
            return DesiredSize;
        }

        /// <summary>
        /// Places the element in its parent's slot. With fill (wrappers, docks and the screen),
        /// a Left/Top element without a set size fills the slot like Stretch.
        /// </summary>
        internal void Arrange(float x, float y, float width, float height, bool fill)
        {
            // Arrange relies on the DesiredSize stored by the last Measure, so Measure must run
            // first.
            Vector2 hx = Place(HorizontalAlignment, x, width, Width, DesiredSize.X, HorizontalPadding, fill);
            Vector2 vy = Place(AsHorizontal(VerticalAlignment), y, height, Height, DesiredSize.Y, VerticalPadding, fill);
            layout.Set(hx.X, vy.X, hx.Y, vy.Y);
            float hp = HorizontalAlignment == EHorizontalAlignment.Absolute ? 0 : HorizontalPadding;
            float vp = VerticalAlignment == EVerticalAlignment.Absolute ? 0 : VerticalPadding;
            // On an Absolute axis the padding was already used as the offset, so the content fills
            // the placed rectangle.
            contentLayout.Set(hx.X + hp, vy.X + vp, hx.Y - 2 * hp, vy.Y - 2 * vp);
            // Called after both rectangles are set, so containers arrange their children within
            // the final content area.
            UpdateContentLayout();
        }

        // A vertical alignment places like its horizontal match: Top like Left, Bottom like Right.
        private static EHorizontalAlignment AsHorizontal(EVerticalAlignment alignment)
        {
            switch (alignment)
            {
                case EVerticalAlignment.Bottom:
                    return EHorizontalAlignment.Right;
                case EVerticalAlignment.Center:
                    return EHorizontalAlignment.Center;
                case EVerticalAlignment.Stretch:
                    return EHorizontalAlignment.Stretch;
                case EVerticalAlignment.Absolute:
                    return EHorizontalAlignment.Absolute;
                default:
                    return EHorizontalAlignment.Left;
            }
        }

        // Returns (position, size).
        private static Vector2 Place(EHorizontalAlignment alignment, float start, float slot, float set, float desired, float padding, bool fill)
        {
            // In a slot from 0 to 320 with desired width 58, Right places at 262 and Center at
            // 131. Right and Center use the desired size, which already equals any set size.
            switch (alignment)
            {
                case EHorizontalAlignment.Right:
                    return new Vector2(start + slot - desired, desired);
                case EHorizontalAlignment.Center:
                    return new Vector2(start + (slot - desired) / 2, desired);
                case EHorizontalAlignment.Absolute:
                    // Absolute offsets by the padding and, without a set size, reaches to the
                    // slot's far edge.
                    return new Vector2(start + padding, set > 0 ? set : slot - padding);
                default:
                    // Left and Top take the slot's size only when stretching or filling without a
                    // set size; otherwise they keep the desired size.
                    bool stretch = alignment == EHorizontalAlignment.Stretch || fill;
                    return new Vector2(start, stretch && set <= 0 ? slot : desired);
            }
        }

        public virtual void UpdateContentLayout()
        {
        }

        internal void Draw()
        {
            if (!Visible)
            {
                return;
            }
            if (BackgroundColor.A > 0)
            {
                // The background covers the outer layout, scaled by Alpha when Alpha is below 1. A
                // fully transparent background is skipped.
                PixUI.DrawRect(layout, Alpha < 1 ? BackgroundColor * Alpha : BackgroundColor);
            }
            DrawContents();
        }

        protected virtual void DrawContents()
        {
            foreach (UIElement element in Elements)
            {
                element.Draw();
            }
        }

        public virtual void HandleInput(PixInputManager inputManager)
        {
            // The ToList snapshot lets handlers add or remove children while the loop runs.
            foreach (UIElement element in Elements.Where(e => e.Visible).ToList())
            {
                element.HandleInput(inputManager);
            }
        }

        /// <summary>
        /// Returning true claims the touch, so routing stops at this element.
        /// </summary>
        public virtual bool HandleTouch(PixTouch touch)
        {
            return false;
        }

        public virtual bool HandleGesture(PixGesture gesture)
        {
            return false;
        }

        public void CaptureTouch(PixTouch touch)
        {
            PixGame.Instance.UserInterface.CaptureTouch(touch.TouchID, this);
        }

        public void ReleaseTouch(int touchID)
        {
            PixGame.Instance.UserInterface.ReleaseTouch(touchID);
        }

        // Children get the first chance, topmost first; then this element.
        internal bool RouteTouch(PixTouch touch)
        {
            // An invisible element, or a position outside its layout, never takes the touch, and
            // its children are not tried either.
            if (!Visible || !layout.Contains(touch.Position))
            {
                return false;
            }
            // Children are tried topmost first. Only if none takes the touch does this element
            // try, and AbsorbAllInput makes it claim the touch anyway.
            return Elements.Reverse().ToList().Any(e => e.RouteTouch(touch)) || HandleTouch(touch) || AbsorbAllInput;
        }

        internal bool RouteGesture(PixGesture gesture)
        {
            if (!Visible || !layout.Contains(gesture.Position))
            {
                return false;
            }
            return Elements.Reverse().ToList().Any(e => e.RouteGesture(gesture)) || HandleGesture(gesture) || AbsorbAllInput;
        }
    }
}
