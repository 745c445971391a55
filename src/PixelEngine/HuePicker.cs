namespace PixelEngine
{
    /// <summary>
    /// Vertical hue strip: top is hue 359.9, bottom is 0.
    /// </summary>
    public class HuePicker : UIElementWrapper
    {
        private ColorPicker colorPicker;

        public HuePicker(ColorPicker colorPicker, PixImage hueImage, int width)
        {
            this.colorPicker = colorPicker;

            Dock dock = new Dock();
            Child = dock;

            // Add a Color Ramp of Hues to the Dock
            ColorRamp hueRamp = new ColorRamp(hueImage, width, hueImage.Height);
            hueRamp.Width = width;
            dock.Children.Add(hueRamp);
        }

        public override bool HandleTouch(PixTouch touch)
        {
            // Capture touch if it's the first touchDown
            if (touch.TouchState == EPixTouchState.Pressed)
            {
                CaptureTouch(touch);
            }
            else if (touch.TouchState == EPixTouchState.Released)
            {
                ReleaseTouch(touch.TouchID);
            }

            // If the touch state is a press or a move, update the Hue in the Color Picker
            if (touch.TouchState == EPixTouchState.Pressed || touch.TouchState == EPixTouchState.Moved)
            {
                float hue = PixUtil.Clamp((touch.Position.Y - this.ContentLayout.Offset.Y) / this.ContentLayout.Height, 0.0f, 1.0f);

                // Inverted so the top is the highest hue, matching the strip's drawn gradient.
                colorPicker.SetHue((1.0f - hue) * 359.9f);
            }

            return true;
        }

        public override bool HandleGesture(PixGesture gesture)
        {
            // Swallow gestures so they don't interfere with scrolling
            return true;
        }
    }
}
