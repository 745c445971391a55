/*
 * Bridges MonoGame's game loop to a PixGame. The constructor sizes the back buffer from the game's
 * screen size. Initialize gives the game the graphics device and a new SpriteBatch before calling
 * the game's own Initialize. Each Update stages keyboard and mouse state in the shared input
 * manager, advances the game by the elapsed seconds and closes the window once the game sets
 * ExitRequested. Draw forwards straight to the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PixelEngine
{
    /// <summary>
    /// Runs a PixGame in a MonoGame window: owns the graphics device and forwards each frame.
    /// </summary>
    public class PixGameHost : Game
    {
        private PixGame game;
        private GraphicsDeviceManager graphics;

        public PixGameHost(PixGame game)
        {
            this.game = game;
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = game.ScreenWidth;
            graphics.PreferredBackBufferHeight = game.ScreenHeight;
            IsMouseVisible = true;
        }

        public static void Run(PixGame game)
        {
            // Run blocks until the window closes, and the using block then disposes the host and
            // the graphics device it owns.
            using (PixGameHost host = new PixGameHost(game))
            {
                host.Run();
            }
        }

        protected override void Initialize()
        {
            // The device and SpriteBatch are assigned before game.Initialize, so game code there
            // can already create textures and draw.
            game.GraphicsDevice = GraphicsDevice;
            game.SpriteBatch = new SpriteBatch(GraphicsDevice);
            game.Initialize();
            // MonoGame's base Initialize goes on to call LoadContent, so game.LoadContent runs
            // after game.Initialize.
            base.Initialize();
        }

        protected override void LoadContent()
        {
            game.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            // SetState only stages these states; they become current when PixInputManager.Update
            // next runs.
            PixGame.InputManager.SetState(Keyboard.GetState(), Mouse.GetState());
            // Elapsed time is passed as float seconds, so at 60 frames per second the game sees
            // about 0.0167 per call.
            game.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
            if (game.ExitRequested)
            {
                Exit();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            game.Draw();
            base.Draw(gameTime);
        }
    }
}
