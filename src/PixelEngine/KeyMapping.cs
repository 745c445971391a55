using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// An action bound to any of several keys.
    /// </summary>
    public class KeyMapping : IInputMapping
    {
        private readonly Keys[] keys;
        private float heldSeconds;

        public KeyMapping(params Keys[] keys)
        {
            this.keys = keys;
            RepeatDelay = 0.5f;
        }

        public bool DoRepeat { get; set; }
        public float RepeatDelay { get; set; }

        public bool CheckRepeat(PixInputManager inputManager, float secondsElapsed)
        {
            if (!DoRepeat || !IsDown(inputManager))
            {
                heldSeconds = 0;
                return false;
            }
            heldSeconds += secondsElapsed;
            if (heldSeconds < RepeatDelay)
            {
                return false;
            }
            heldSeconds -= RepeatDelay;
            return true;
        }

        public bool IsDown(PixInputManager inputManager)
        {
            return keys.Any(k => inputManager.CurrentKeyboard.IsKeyDown(k));
        }

        public bool WasPressed(PixInputManager inputManager)
        {
            return keys.Any(k => inputManager.CurrentKeyboard.IsKeyDown(k) && inputManager.PreviousKeyboard.IsKeyUp(k));
        }

        public bool WasReleased(PixInputManager inputManager)
        {
            return keys.Any(k => inputManager.CurrentKeyboard.IsKeyUp(k) && inputManager.PreviousKeyboard.IsKeyDown(k));
        }
    }
}
