using System.Linq;
using System.Reflection;
using AdventureLib;
using Microsoft.Xna.Framework.Input;
using PixelEngine;

namespace AloneXmas.Tests
{
    /// <summary>
    /// Drives the real game headless: keys go through the input manager, time through Update.
    /// </summary>
    internal sealed class GameDriver
    {
        public const float Frame = 1 / 30f;

        public AloneXmasGame Game { get; private set; }
        public InGame State { get { return InGame.Instance; } }
        public AlonePlayer Player { get { return InGame.Instance.Player; } }
        public PixScene Scene { get { return Game.Scene; } }

        /// <summary>
        /// A new game, loaded, before its first Update.
        /// </summary>
        public static GameDriver Start(bool paid)
        {
            StoreStandIn.IsPaid = paid;
            StoreStandIn.Achievements.Awarded.Clear();
            GameDriver driver = new GameDriver { Game = new AloneXmasGame(1280, 720) };
            driver.Game.Initialize();
            driver.Game.LoadContent();
            return driver;
        }

        /// <summary>
        /// A new game past the logo, in the InGame state with the intro running.
        /// </summary>
        public static GameDriver Launch(bool paid)
        {
            GameDriver driver = Start(paid);
            driver.Run(2.5f);
            return driver;
        }

        /// <summary>
        /// A new game skipped to play: the player stands in the bedroom with her lines said.
        /// </summary>
        public static GameDriver Play(bool paid = true)
        {
            GameDriver driver = Launch(paid);
            driver.Press(Keys.Enter);
            driver.Run(9f);
            return driver;
        }

        public void Step(params Keys[] keys)
        {
            PixGame.InputManager.SetState(new KeyboardState(keys), new MouseState());
            Game.Update(Frame);
        }

        public void Run(float seconds)
        {
            for (float t = 0; t < seconds; t += Frame)
            {
                Step();
            }
        }

        public void Press(Keys key)
        {
            Step(key);
            Step();
        }

        public void Hold(Keys key, float seconds)
        {
            for (float t = 0; t < seconds; t += Frame)
            {
                Step(key);
            }
            Step();
        }

        /// <summary>
        /// A left click at a screen point through the mouse state: pressed one update, released the next.
        /// </summary>
        public void Click(float x, float y)
        {
            foreach (ButtonState button in new[] { ButtonState.Pressed, ButtonState.Released })
            {
                PixGame.InputManager.SetState(new KeyboardState(), new MouseState((int)x, (int)y, 0, button,
                    ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
                Game.Update(Frame);
            }
        }

        public T Find<T>() where T : PixObject
        {
            return Scene.Objects.OfType<T>().First();
        }

        public Room Room(string name)
        {
            return State.GetRoom(name);
        }

        /// <summary>
        /// Puts the player on the floor of the target's room, centred on it, and lets the room start.
        /// </summary>
        public void StandAt(RoomObject target)
        {
            Player.Room = target.Room;
            Player.X = target.MidX - Player.Width / 2;
            Player.Y = target.Room.FloorMid - Player.Height;
            Run(0.2f);
        }

        /// <summary>
        /// Interact (Up) at the target, then waits out the speech it starts.
        /// </summary>
        public void InteractWith(RoomObject target)
        {
            StandAt(target);
            Press(Keys.Up);
        }

        /// <summary>
        /// The bottom letterbox lines (Interact, Drop); the game only draws them, so they are read by
        /// reflection.
        /// </summary>
        public string ActionText
        {
            get
            {
                return (string)typeof(AdventurePlayer).GetMethod("GetActionText", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Player, null);
            }
        }

        public bool Says(string text)
        {
            return Scene.Objects.OfType<PixText>().Any(t => t.Text.Contains(text));
        }

        /// <summary>
        /// What an object keeps in a private field: a sound while it plays (null once stopped), particles.
        /// </summary>
        public static T Field<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public bool Awarded(string id)
        {
            return StoreStandIn.Achievements.Awarded.Contains(id);
        }
    }
}
