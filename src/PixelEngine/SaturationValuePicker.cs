namespace PixelEngine
{
    /// <summary>
    /// Maps a drag over the square to brightness (x, left 0) and saturation (y, top 1).
    /// </summary>
    public class SaturationValuePicker : UIElementWrapper
    {
        private ColorPicker colorPicker;

        public SaturationValuePicker(ColorPicker colorPicker)
        {
            this.colorPicker = colorPicker;
        }

        public override bool HandleTouch(PixTouch touch)
        {
            // Capture touch if it's the first touchDown
            if(touch.TouchState == EPixTouchState.Pressed)
            {
                // Capturing keeps Moved events coming even when the finger leaves the square, and
                // the clamps below pin values to its edges.
                CaptureTouch(touch);
            }
            else if(touch.TouchState == EPixTouchState.Released)
            {
                ReleaseTouch(touch.TouchID);
            }

            // If the touch state is a press or a move, update the values in the Color Picker
            if(touch.TouchState == EPixTouchState.Pressed || touch.TouchState == EPixTouchState.Moved)
            {
                float brightness = PixUtil.Clamp((touch.Position.X - this.ContentLayout.Offset.X) / this.ContentLayout.Width, 0.0f, 1.0f);
                float saturation = PixUtil.Clamp((touch.Position.Y - this.ContentLayout.Offset.Y) / this.ContentLayout.Height, 0.0f, 1.0f);

                colorPicker.SetBrightness(brightness);
                // Screen y grows downward, so it is inverted to make the top equal full
                // saturation.
                colorPicker.SetSaturation(1.0f - saturation);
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
