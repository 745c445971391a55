/*
 * Each frame, Update lays the UI out again when the state, the screen size, the root count or the
 * NeedLayoutUpdate flag has changed. It then hands touches, gestures and keyboard input to the
 * elements, and lays out once more if the handlers changed things. Roots are the state's UI
 * elements followed by its popups, so later roots lie on top: input is tried from the top down,
 * while drawing goes from the bottom up. A touch captured by an element keeps going to that
 * element until it is released. The laid-out snapshot fields and the capture table are the state
 * shared by Update, Layout and the elements' capture calls.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Lays out the current state's UI elements (and its popups above them) over the screen,
    /// routes touches, gestures and input to them, and draws them.
    /// </summary>
    public class PixUserInterface
    {
        /// <summary>
        /// Maps a touch ID to the element that captured it. Such touches skip hit testing until
        /// their Released state has been handled.
        /// </summary>
        private Dictionary<int, UIElement> capturedTouches = new Dictionary<int, UIElement>();
        /// <summary>
        /// Snapshot of what the last Layout covered, compared in Update to decide whether to lay
        /// out again.
        /// </summary>
        private PixGameState laidOutState;
        private int laidOutCount;
        private int laidOutWidth;
        private int laidOutHeight;

        public PixUserInterface()
        {
            // Starts set so that the first Update lays out.
            NeedLayoutUpdate = true;
        }

        public bool NeedLayoutUpdate { get; set; }

        private static List<UIElement> Roots(PixGameState state)
        {
            // Copies the list, so adding the popups leaves the state's own UIElements untouched.
            List<UIElement> roots = new List<UIElement>(state.UIElements);
            PopupGameState popupState = state as PopupGameState;
            if (popupState != null)
            {
                roots.AddRange(popupState.Popups);
            }
            return roots;
        }

        // While a popup shows, only the top one gets input.
        private static List<UIElement> InputTargets(PixGameState state)
        {
            PopupGameState popupState = state as PopupGameState;
            if (popupState != null && popupState.PopupShowing)
            {
                return new List<UIElement> { popupState.Popups[popupState.Popups.Count - 1] };
            }
            return state.UIElements.Where(e => e.Visible).ToList();
        }

        public void Update(float secondsElapsed)
        {
            PixGame game = PixGame.Instance;
            PixGameState state = game.CurrentGameState;
            if (state == null)
            {
                return;
            }
            List<UIElement> roots = Roots(state);
            // A changed root count catches popups opened or closed elsewhere, and the size checks
            // catch a changed screen size.
            if (NeedLayoutUpdate || state != laidOutState || roots.Count != laidOutCount
                || game.ScreenWidth != laidOutWidth || game.ScreenHeight != laidOutHeight)
            {
                Layout(state);
            }

            PixInputManager inputManager = PixGame.InputManager;
            List<UIElement> targets = InputTargets(state);
            foreach (PixTouch touch in inputManager.Touches)
            {
                // A captured touch goes straight to its element, even after it has moved outside
                // that element's area.
                if (capturedTouches.ContainsKey(touch.TouchID))
                {
                    capturedTouches[touch.TouchID].HandleTouch(touch);
                }
                else
                {
                    // Any stops at the first element that takes the touch, and reversing the list
                    // tries the topmost (last) target first.
                    targets.AsEnumerable().Reverse().Any(e => e.RouteTouch(touch));
                }
                // Capture ends once the release has been delivered, whether or not the element
                // released the touch itself.
                if (touch.TouchState == EPixTouchState.Released)
                {
                    capturedTouches.Remove(touch.TouchID);
                }
            }
            foreach (PixGesture gesture in inputManager.Gestures)
            {
                targets.AsEnumerable().Reverse().Any(e => e.RouteGesture(gesture));
            }
            // Keyboard and other polled input reaches every target, not only the one under a
            // touch.
            foreach (UIElement target in targets)
            {
                target.HandleInput(inputManager);
            }

            // Handlers may have moved things (cursors, new popups): lay out again before drawing.
            if (NeedLayoutUpdate || game.CurrentGameState != state || Roots(state).Count != laidOutCount)
            {
                // Lays out the state that is current after the handlers ran, which may differ from
                // the one read at the start.
                Layout(game.CurrentGameState);
            }
        }

        /// <summary>
        /// Measure must run before Arrange, because Arrange places each element by the DesiredSize
        /// that Measure stored. Every root gets the whole screen as its slot with fill set, so a
        /// Left/Top root without a set size covers the screen.
        /// </summary>
        private void Layout(PixGameState state)
        {
            PixGame game = PixGame.Instance;
            NeedLayoutUpdate = false;
            laidOutState = state;
            laidOutWidth = game.ScreenWidth;
            laidOutHeight = game.ScreenHeight;
            List<UIElement> roots = Roots(state);
            laidOutCount = roots.Count;
            foreach (UIElement root in roots)
            {
                root.Measure();
                root.Arrange(0, 0, laidOutWidth, laidOutHeight, true);
            }
        }

        internal void CaptureTouch(int touchID, UIElement element)
        {
            capturedTouches[touchID] = element;
        }

        internal void ReleaseTouch(int touchID)
        {
            capturedTouches.Remove(touchID);
        }

        public void Draw()
        {
            PixGame game = PixGame.Instance;
            PixGameState state = game.CurrentGameState;
            if (state == null)
            {
                return;
            }
            // Plain elements are drawn first and popups after them, in order, so later popups
            // cover earlier ones.
            foreach (UIElement root in state.UIElements)
            {
                root.Draw();
            }
            PopupGameState popupState = state as PopupGameState;
            if (popupState != null)
            {
                for (int i = 0; i < popupState.Popups.Count; i++)
                {
                    // The half-transparent black layer goes down just before the last popup. It
                    // dims the state's elements and every earlier popup, but not the top one.
                    if (i == popupState.Popups.Count - 1)
                    {
                        // Dim what lies under the modal popup.
                        game.UIGraphicsContext.DrawRectangle(new Rectangle(0, 0, game.ScreenWidth, game.ScreenHeight), new PixColor(0f, 0f, 0f, 0.5f), PixUI.Depth);
                    }
                    popupState.Popups[i].Draw();
                }
            }
        }
    }
}
