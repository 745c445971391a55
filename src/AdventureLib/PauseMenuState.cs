/*
 * Shows a four-entry menu as a vertical stack of text buttons that is rebuilt on every Start.
 * Update tracks one highlighted index and reads input each frame to move the highlight, go back,
 * or act on an entry. Keys move the highlight with wraparound, while Enter-style Continue or a
 * click picks an entry. Leaving switches to the stored state name. The how-to-play and about texts
 * open as popups, and input is ignored on any frame a popup is open or has just closed.
 */
using System.Collections.Generic;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// The pause menu over the frozen game: continue (or start again once the game has ended),
    /// how to play, about, quit. Up/Down choose, Enter or a click picks, Escape continues.
    /// </summary>
    public class PauseMenuState : PopupGameState
    {
        /// <summary>
        /// These button names also serve as input names for WasClicked, and their order must match
        /// the texts array in Start and the cases in the switch in Update.
        /// </summary>
        private static string[] names = { "PauseContinue", "PauseHowToPlay", "PauseAbout", "PauseQuit" };
        private string gameStateName;
        private List<TextTouchButton> buttons = new List<TextTouchButton>();
        /// <summary>
        /// Index of the highlighted entry into both names and buttons, from 0 to 3.
        /// </summary>
        private int selected;
        /// <summary>
        /// Set by Start so that the first Update after opening ignores input.
        /// </summary>
        private bool skipInput;

        public string HowToPlayIntroText { get; set; }

        private static bool GameOver
        {
            get
            {
                AdventureGameState game = AdventureGameState.Instance;
                // The game counts as over when there is no game state, no player, or the player is
                // no longer in the scene.
                return game == null || game.Player == null || !game.Scene.Contains(game.Player);
            }
        }

        /// <summary>
        /// gameStateName is the state the menu returns to ("InGame" when null).
        /// </summary>
        public PauseMenuState(string gameStateName, bool flagA, bool flagB)
        {
            this.gameStateName = gameStateName ?? "InGame";
        }

        public override void Start()
        {
            base.Start();
            // The first label is fixed when the menu starts, so reopening it after the player has
            // left the scene shows "Start Again".
            string[] texts = { GameOver ? "Start Again" : "Continue", "How to Play", "About", "Quit" };
            VerticalStack stack = new VerticalStack()
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalAlignment = EVerticalAlignment.Center
            };
            // The list is cleared before rebuilding so that repeated Start calls do not pile up
            // old buttons.
            buttons.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                TextTouchButton button = new TextTouchButton(names[i], texts[i]) { VerticalPadding = 2 * PixGame.PixelScale };
                buttons.Add(button);
                stack.Children.Add(button);
            }
            UIElements.Clear();
            UIElements.Add(stack);
            Select(0);
            skipInput = true;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // The key that opened the menu or closed a popup must not also pick a menu entry.
            bool blocked = PopupShowing || PopupJustClosed || skipInput;
            // The flag is cleared before the early return, so exactly one frame is skipped.
            skipInput = false;
            PixInputManager input = PixGame.InputManager;
            if (blocked)
            {
                return;
            }
            if (input.WasPressed("MenuUp") || input.WasPressed("MenuDown"))
            {
                // Adding names.Length - 1 steps back one place with wraparound. Up from 0 gives (0
                // + 3) % 4 = 3, and Down from 3 gives (3 + 1) % 4 = 0. If both are pressed in the
                // same frame, Up wins.
                Select((selected + (input.WasPressed("MenuUp") ? names.Length - 1 : 1)) % names.Length);
                PixGame.Instance.PlaySound("MenuMove");
            }
            if (input.WasPressed("MenuBack"))
            {
                PixGame.Instance.PlaySound("MenuBack");
                PixGame.Instance.SetGameState(gameStateName, false);
                return;
            }
            // Continue picks the highlighted entry, but a click overrides it; if several buttons
            // report a click, the last one in the loop wins.
            int chosen = input.WasPressed("Continue") ? selected : -1;
            for (int i = 0; i < names.Length; i++)
            {
                if (input.WasClicked(names[i]))
                {
                    chosen = i;
                }
            }
            if (chosen < 0)
            {
                return;
            }
            PixGame.Instance.PlaySound("MenuSelect");
            switch (chosen)
            {
                case 0:
                    // Returning passes GameOver as the second argument, so it is true only when
                    // the first entry reads "Start Again".
                    PixGame.Instance.SetGameState(gameStateName, GameOver);
                    break;
                case 1:
                    ShowMessage(HowToPlayIntroText + "\n\nLeft/Right or A/D: walk\nUp, W, E or Space: act or look\n"
                        + "Down, S or Q: drop or throw the held item,\n  or make a snowball outside\nEscape: this menu\n"
                        + "Mouse: click to walk, double-click\n  the girl to act");
                    break;
                case 2:
                    ShowMessage(AboutDialog.GameNameAndVersion);
                    break;
                // Index 3, the last entry, quits.
                default:
                    PixGame.Instance.Exit();
                    break;
            }
        }

        /// <summary>
        /// Only the game state beneath is drawn here, and only when one exists.
        /// </summary>
        public override void Draw()
        {
            if (AdventureGameState.Instance != null)
            {
                AdventureGameState.Instance.Draw();
            }
        }

        private void ShowMessage(string text)
        {
            // A single OK button closes the popup, and PopupJustClosed then blocks that frame's
            // input in Update.
            ShowPopup(text, new DialogInput[]
            {
                new DialogInput() { Text = "OK", ButtonName = "ContinueOrBack", CloseOnInput = true }
            });
        }

        private void Select(int index)
        {
            selected = index;
            for (int i = 0; i < buttons.Count; i++)
            {
                // Entries that are not selected are drawn at half opacity.
                buttons[i].Alpha = i == selected ? 1f : 0.5f;
            }
        }
    }
}
