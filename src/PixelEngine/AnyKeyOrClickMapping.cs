/*
 * Treats any keyboard key or the left mouse button as one button by comparing the input manager's
 * current and previous keyboard and mouse states. It never reports a repeat.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// Any key or the left mouse button.
    /// </summary>
    public class AnyKeyOrClickMapping : IInputMapping
    {
        public bool DoRepeat { get; set; }
        public float RepeatDelay { get; set; }

        public bool CheckRepeat(PixInputManager inputManager, float secondsElapsed)
        {
            // A repeat is never reported, whatever DoRepeat and RepeatDelay are set to.
            return false;
        }

        public bool IsDown(PixInputManager inputManager)
        {
            return inputManager.CurrentKeyboard.GetPressedKeyCount() > 0 || inputManager.CurrentMouse.LeftButton == ButtonState.Pressed;
        }

        public bool WasPressed(PixInputManager inputManager)
        {
            // Pressed means some key is down now that was up last frame, or the left button went
            // from released to pressed.
            return inputManager.CurrentKeyboard.GetPressedKeys().Any(k => inputManager.PreviousKeyboard.IsKeyUp(k))
                || (inputManager.CurrentMouse.LeftButton == ButtonState.Pressed && inputManager.PreviousMouse.LeftButton == ButtonState.Released);
        }

        public bool WasReleased(PixInputManager inputManager)
        {
            // Released mirrors this: some key down last frame is up now, or the left button went
            // from pressed to released.
            return inputManager.PreviousKeyboard.GetPressedKeys().Any(k => inputManager.CurrentKeyboard.IsKeyUp(k))
                || (inputManager.CurrentMouse.LeftButton == ButtonState.Released && inputManager.PreviousMouse.LeftButton == ButtonState.Pressed);
        }
    }
}
