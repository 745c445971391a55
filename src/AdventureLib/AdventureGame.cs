/*
 * Base game of an adventure that gives desktop keys action names and opens the pause menu by
 * switching to the "PauseMenu" game state. Instance casts the engine's singleton, so it is null
 * when the running game is some other PixGame. ConfigureInput registers the names read elsewhere,
 * such as "Menu" in AdventureGameState.Update.
 */
using Microsoft.Xna.Framework.Input;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Base game of an adventure: desktop input names and the pause menu.
    /// </summary>
    public class AdventureGame : PixGame2D
    {
        /// <summary>
        /// Hides PixGame.Instance; the as cast yields null instead of throwing.
        /// </summary>
        public static new AdventureGame Instance
        {
            get { return PixGame.Instance as AdventureGame; }
        }

        public AdventureGame(int width, int height)
            : base(width, height)
        {
        }

        public virtual void ShowPauseMenu()
        {
            SetGameState("PauseMenu");
        }

        protected void ConfigureInput()
        {
            InputManager.AddMapping("Left", new KeyMapping(Keys.Left, Keys.A));
            InputManager.AddMapping("Right", new KeyMapping(Keys.Right, Keys.D));
            // Up, W and Space also belong to menu and dialog names, which is why
            // AdventureGameState skips game input on the update a popup closes.
            InputManager.AddMapping("Interact", new KeyMapping(Keys.Up, Keys.W, Keys.E, Keys.Space));
            InputManager.AddMapping("Drop", new KeyMapping(Keys.Down, Keys.S, Keys.Q));
            // Escape both opens the menu and backs out of it, under separate names.
            InputManager.AddMapping("Menu", new KeyMapping(Keys.Escape));
            InputManager.AddMapping("MenuBack", new KeyMapping(Keys.Escape));
            InputManager.AddMapping("MenuUp", new KeyMapping(Keys.Up, Keys.W));
            InputManager.AddMapping("MenuDown", new KeyMapping(Keys.Down, Keys.S));
            InputManager.AddMapping("ContinueOrBack", new KeyMapping(Keys.Enter, Keys.Space));
            InputManager.AddMapping("Continue", new KeyMapping(Keys.Enter, Keys.Space));
            InputManager.AddMapping("Interrupt", new AnyKeyOrClickMapping());
        }
    }
}
