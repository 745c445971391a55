/*
 * A UI element that captures each touch starting on it and shows a pressed state until that touch
 * ends. If the release lands inside the button, it registers its name as a pressed input action.
 * It claims every touch and gesture that reaches it.
 */
namespace PixelEngine
{
    /// <summary>
    /// A press and release inside the button presses the input action of its name.
    /// </summary>
    public class TouchButton : UIElement
    {
        private string name;
        private bool pressed;

        public TouchButton(string name)
        {
            this.name = name;
        }

        public bool Pressed
        {
            get { return pressed; }
            private set
            {
                if (pressed != value)
                {
                    pressed = value;
                    PressedChanged();
                }
            }
        }

        /// <summary>
        /// Called only when Pressed actually changes, so subclasses can react to each press and
        /// release.
        /// </summary>
        protected virtual void PressedChanged()
        {
        }

        public override bool HandleTouch(PixTouch touch)
        {
            switch (touch.TouchState)
            {
                case EPixTouchState.Pressed:
                    // Capturing keeps the release coming here even if the finger moves off the
                    // button.
                    CaptureTouch(touch);
                    Pressed = true;
                    break;
                case EPixTouchState.Released:
                    ReleaseTouch(touch.TouchID);
                    // Releasing outside the button cancels the press without any action.
                    if (Pressed && Layout.Contains(touch.Position))
                    {
                        PixGame.InputManager.AddPressed(name);
                    }
                    Pressed = false;
                    break;
            }
            return true;
        }

        public override bool HandleGesture(PixGesture gesture)
        {
            return true;
        }
    }
}
