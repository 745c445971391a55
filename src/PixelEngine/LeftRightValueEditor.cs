/*
 * Shows a label at the left and "< value >" at the right edge. The value slot is sized by
 * MaxValue's text, so the arrows keep their place as the value changes. Layout stores arrow hit
 * positions that HandleTouch tests; a press steps the clamped value and sets a flag, which the
 * next HandleInput turns into WasChanged.
 */
using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// "Label  &lt; value &gt;": touching an arrow steps the value by 1 within MinValue..MaxValue.
    /// </summary>
    public class LeftRightValueEditor : UIElement
    {
        private string label;
        private float value;
        private bool changedByUser;
        private float lessX;
        private float greaterX;
        private float arrowWidth;

        public LeftRightValueEditor(string label)
        {
            this.label = label;
            MaxValue = 100;
        }

        public bool IntAlign { get; set; }
        public float MinValue { get; set; }
        public float MaxValue { get; set; }

        /// <summary>
        /// True during the HandleInput that follows a change made by touching an arrow.
        /// </summary>
        public bool WasChanged { get; private set; }

        public float Value
        {
            get { return value; }
            // The setter rounds only when IntAlign is on: setting 2.6 stores 3, and turning
            // IntAlign on later does not round a value already stored.
            set { this.value = IntAlign ? (float)Math.Round(value) : value; }
        }

        private string ValueText
        {
            get { return IntAlign ? ((int)value).ToString() : value.ToString("0.##"); }
        }

        private Vector2 ValueSize
        {
            // Reserves room for MaxValue's text, so a MaxValue of 100 reserves three characters.
            get { return PixUI.MeasureText(IntAlign ? ((int)MaxValue).ToString() : MaxValue.ToString("0.##")); }
        }

        internal override Vector2 MeasureContent()
        {
            Vector2 labelSize = PixUI.MeasureText(label);
            Vector2 arrowSize = PixUI.MeasureText("<");
            float gap = PixUI.DefaultScale * 4;
            // The width is the label, the value slot, two arrows and four gaps of DefaultScale *
            // 4.
            return new Vector2(labelSize.X + ValueSize.X + 2 * arrowSize.X + 4 * gap, Math.Max(labelSize.Y, arrowSize.Y));
        }

        public override void UpdateContentLayout()
        {
            base.UpdateContentLayout();
            float gap = PixUI.DefaultScale * 4;
            arrowWidth = PixUI.MeasureText("<").X + gap;
            // Positions run from the right edge. With content at x 0, width 200, arrowWidth 10 and
            // a value slot of 30, greaterX is 190 and lessX is 150.
            greaterX = contentLayout.Offset.X + contentLayout.Width - arrowWidth;
            lessX = greaterX - ValueSize.X - arrowWidth;
        }

        public override bool HandleTouch(PixTouch touch)
        {
            if (touch.TouchState == EPixTouchState.Pressed)
            {
                // Any press at or right of greaterX steps up; only the arrowWidth band starting at
                // lessX steps down, so presses on the label or on the value change nothing.
                if (touch.Position.X >= greaterX)
                {
                    Step(1);
                }
                else if (touch.Position.X >= lessX && touch.Position.X < lessX + arrowWidth)
                {
                    Step(-1);
                }
            }
            // Returns true for every touch, including ones that hit neither arrow.
            return true;
        }

        private void Step(float amount)
        {
            // The value is clamped first and then goes through the Value setter, so it is also
            // rounded when IntAlign is on.
            Value = PixUtil.Clamp(value + amount, MinValue, MaxValue);
            changedByUser = true;
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);
            // Copy, then clear, so WasChanged reflects only the arrow touches since the previous
            // HandleInput.
            WasChanged = changedByUser;
            changedByUser = false;
        }

        protected override void DrawContents()
        {
            PixColor color = PixColor.White * Alpha;
            float y = contentLayout.Offset.Y;
            PixUI.DrawText(label, contentLayout.Offset.X, y, color);
            PixUI.DrawText("<", lessX, y, color);
            // The value text is right-aligned to end just left of greaterX.
            PixUI.DrawText(ValueText, greaterX - PixUI.MeasureText(ValueText).X - PixUI.DefaultScale * 2, y, color);
            PixUI.DrawText(">", greaterX + PixUI.DefaultScale * 2, y, color);
        }
    }
}
