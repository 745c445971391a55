using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Studio logo splash: shows for two seconds, or until interrupted, then moves on.
    /// </summary>
    public class BrarafenLogoState : PixGameState
    {
        private string nextStateName;
        private int pixelScale;
        private float seconds;

        public BrarafenLogoState(string nextStateName, int pixelScale)
        {
            this.nextStateName = nextStateName;
            this.pixelScale = pixelScale;
        }

        public override void Start()
        {
            base.Start();
            seconds = 0;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            seconds += secondsElapsed;
            if (seconds > 2f || PixGame.InputManager.WasClicked("Interrupt"))
            {
                PixGame.Instance.SetGameState(nextStateName);
            }
        }

        public override void Draw()
        {
            // The logo art is a placeholder block in the middle of the screen.
            PixGame game = PixGame.Instance;
            int size = 32 * pixelScale;
            game.UIGraphicsContext.DrawRectangle(new Rectangle((game.ScreenWidth - size) / 2, (game.ScreenHeight - size) / 2, size, size),
                PixColor.White, 0.5f);
        }
    }
}
