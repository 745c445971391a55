/*
 * Gathers input once per Update. SetState stages the keyboard and mouse states; Update moves the
 * old current states to previous and the staged ones to current, so the key-edge checks compare
 * two consecutive frames. Each name can map to several IInputMapping objects, and IsDown or
 * WasPressed is true if any one of them reports it. AddPressed injects presses that survive one
 * Update. Each Update also turns the left mouse button into touch 0 and into Tap, DoubleTap or
 * Drag gestures on release.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// Named actions over keyboard and mouse; the mouse also stands in for the touch screen
    /// (touch 0) and its gestures.
    /// </summary>
    public class PixInputManager
    {
        /// <summary>
        /// The longest gap between two tap releases, measured on the time summed from Update, for
        /// the second release to count as a double tap.
        /// </summary>
        private const float DoubleTapSeconds = 0.35f;
        /// <summary>
        /// Distance in screen pixels from the press point; once the pointer moves beyond it, the
        /// release is a Drag rather than a tap.
        /// </summary>
        private const float DragDistance = 10f;

        /// <summary>
        /// A list per name lets one action be bound to several inputs.
        /// </summary>
        private Dictionary<string, List<IInputMapping>> mappings = new Dictionary<string, List<IInputMapping>>();
        // Value false: added since the last Update and not yet checked; such a press survives
        // one Update, so presses made between frames (by tests or hosts) are still seen.
        private Dictionary<string, bool> pressed = new Dictionary<string, bool>();
        /// <summary>
        /// Staged by SetState and only promoted in Update, so every query within a frame sees the
        /// same pair of states.
        /// </summary>
        private KeyboardState nextKeyboard;
        private MouseState nextMouse;
        private float time;
        private Vector2 downPosition;
        /// <summary>
        /// The mouse position at the previous UpdateTouch, used to tell Moved from Held.
        /// </summary>
        private Vector2 lastPosition;
        private bool dragging;
        /// <summary>
        /// -1 means no tap is waiting for a second one.
        /// </summary>
        private float lastTapTime = -1f;

        public KeyboardState CurrentKeyboard { get; private set; }
        public KeyboardState PreviousKeyboard { get; private set; }
        public MouseState CurrentMouse { get; private set; }
        public MouseState PreviousMouse { get; private set; }
        public List<PixTouch> Touches { get; } = new List<PixTouch>();
        public List<PixGesture> Gestures { get; } = new List<PixGesture>();

        public void SetState(KeyboardState keyboard, MouseState mouse)
        {
            nextKeyboard = keyboard;
            nextMouse = mouse;
        }

        public void Update(float secondsElapsed)
        {
            // The states are shifted before UpdateTouch, because it reads both the current and the
            // previous mouse state.
            time += secondsElapsed;
            PreviousKeyboard = CurrentKeyboard;
            PreviousMouse = CurrentMouse;
            CurrentKeyboard = nextKeyboard;
            CurrentMouse = nextMouse;

            // The keys are copied with ToList because the loop removes and changes entries. Trace:
            // AddPressed("jump") stores false; the first Update flips it to true, and the second
            // Update removes it.
            foreach (string name in pressed.Keys.ToList())
            {
                if (pressed[name])
                {
                    pressed.Remove(name);
                }
                else
                {
                    pressed[name] = true;
                }
            }

            UpdateTouch();
        }

        private void UpdateTouch()
        {
            // Touches and gestures are rebuilt on every Update, so each one lasts a single frame.
            Touches.Clear();
            Gestures.Clear();
            Vector2 position = new Vector2(CurrentMouse.X, CurrentMouse.Y);
            bool down = CurrentMouse.LeftButton == ButtonState.Pressed;
            bool wasDown = PreviousMouse.LeftButton == ButtonState.Pressed;

            if (down && !wasDown)
            {
                Touches.Add(new PixTouch(0, EPixTouchState.Pressed, position));
                downPosition = position;
                dragging = false;
            }
            else if (down)
            {
                // A held button reports Moved only when the position differs from the previous
                // frame; otherwise it reports Held.
                Touches.Add(new PixTouch(0, position != lastPosition ? EPixTouchState.Moved : EPixTouchState.Held, position));
                // Once set, "|=" keeps it set until the next press. For example, a press at (0,0)
                // that moves to (12,0) is past 10 pixels and stays a drag even if it returns to
                // (0,0).
                dragging |= Vector2.Distance(position, downPosition) > DragDistance;
            }
            else if (wasDown)
            {
                Touches.Add(new PixTouch(0, EPixTouchState.Released, position));
                if (dragging)
                {
                    Gestures.Add(new PixGesture(EPixGestureType.Drag, position));
                }
                else
                {
                    // Example: a tap released at time 1.0 records 1.0, and a release at 1.3 is 0.3
                    // later, within 0.35, so it is a DoubleTap. The time then resets to -1, so a
                    // third release at 1.5 is a plain Tap. A drag release leaves the recorded time
                    // alone.
                    bool doubleTap = lastTapTime >= 0 && time - lastTapTime <= DoubleTapSeconds;
                    Gestures.Add(new PixGesture(doubleTap ? EPixGestureType.DoubleTap : EPixGestureType.Tap, position));
                    lastTapTime = doubleTap ? -1f : time;
                }
            }
            // Recorded on every frame, including frames with the button up, so the next press
            // compares against a fresh position.
            lastPosition = position;
        }

        public void AddMapping(string name, IInputMapping mapping)
        {
            List<IInputMapping> list;
            if (!mappings.TryGetValue(name, out list))
            {
                // The chained assignment both stores the new list and keeps it in the local so the
                // mapping can be added.
                mappings[name] = list = new List<IInputMapping>();
            }
            list.Add(mapping);
        }

        public bool IsDown(string name)
        {
            List<IInputMapping> list;
            return mappings.TryGetValue(name, out list) && list.Any(m => m.IsDown(this));
        }

        public bool WasPressed(string name)
        {
            // Reading an injected press marks it as seen, so the next Update removes it instead of
            // letting it survive one more frame.
            if (pressed.ContainsKey(name))
            {
                pressed[name] = true;
                return true;
            }
            List<IInputMapping> list;
            return mappings.TryGetValue(name, out list) && list.Any(m => m.WasPressed(this));
        }

        public bool WasClicked(string name)
        {
            // Same result as WasPressed, including consuming an injected press.
            return WasPressed(name);
        }

        public void AddPressed(string name)
        {
            pressed[name] = false;
        }

        public void ClearPressed()
        {
            pressed.Clear();
        }

        public bool UseControllerAsPrimaryInput()
        {
            return false;
        }

        /// <summary>
        /// True only on the frame the key went down: it is down now and was up at the previous
        /// Update.
        /// </summary>
        public bool WasKeyPressed(Keys key)
        {
            return CurrentKeyboard.IsKeyDown(key) && PreviousKeyboard.IsKeyUp(key);
        }

        public bool WasKeyReleased(Keys key)
        {
            return CurrentKeyboard.IsKeyUp(key) && PreviousKeyboard.IsKeyDown(key);
        }
    }
}
