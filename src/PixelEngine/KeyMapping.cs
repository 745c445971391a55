/*
 * Binds one action to a set of keys and reads the input manager's current and previous keyboard
 * states. The action is down when any key is down, and it is pressed or released when any key
 * changed in that direction between the two states.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// An action bound to any of several keys.
    /// </summary>
    public class KeyMapping : IInputMapping
    {
        private Keys[] keys;

        public KeyMapping(params Keys[] keys)
        {
            this.keys = keys;
        }

        // The interface asks for key repeat; nothing uses it.
        public bool DoRepeat { get; set; }
        public float RepeatDelay { get; set; }

        public bool CheckRepeat(PixInputManager inputManager, float secondsElapsed)
        {
            return false;
        }

        public bool IsDown(PixInputManager inputManager)
        {
            return keys.Any(k => inputManager.CurrentKeyboard.IsKeyDown(k));
        }

        public bool WasPressed(PixInputManager inputManager)
        {
            // Each key's edge is tested on its own: with A and B mapped, holding A and then
            // pressing B still counts as a press, because B was up last frame.
            return keys.Any(k => inputManager.CurrentKeyboard.IsKeyDown(k) && inputManager.PreviousKeyboard.IsKeyUp(k));
        }

        public bool WasReleased(PixInputManager inputManager)
        {
            return keys.Any(k => inputManager.CurrentKeyboard.IsKeyUp(k) && inputManager.PreviousKeyboard.IsKeyDown(k));
        }
    }
}
