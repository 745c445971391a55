/*
 * A screen-sized rectangle in one colour whose alpha moves linearly from a start value to an end
 * value over a set time. Update drives the change, and the rectangle is drawn on the UI context at
 * a chosen depth.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Full-screen colour overlay: FadeIn clears it, FadeOut covers the screen.
    /// </summary>
    public class ScreenFade : PixObject
    {
        private PixColor color;
        private float depth;
        private float fromAlpha;
        private float toAlpha;
        private float seconds;
        private float elapsed;

        public float Alpha { get; private set; }

        public ScreenFade(PixColor color, float depth)
        {
            this.color = color;
            this.depth = depth;
        }

        public void FadeIn(float seconds)
        {
            // FadeIn always starts fully covered. FadeOut starts from the current alpha, so a fade
            // out begun mid-fade carries on without a jump.
            Fade(1f, 0f, seconds);
        }

        public void FadeOut(float seconds)
        {
            Fade(Alpha, 1f, seconds);
        }

        private void Fade(float from, float to, float seconds)
        {
            fromAlpha = from;
            toAlpha = to;
            this.seconds = seconds;
            elapsed = 0;
            Alpha = from;
        }

        public override void Update(float secondsElapsed)
        {
            elapsed += secondsElapsed;
            // A duration of 0 or less jumps straight to the end value. Otherwise, 0.5 s into a 2 s
            // FadeOut from 0, alpha is 0.25.
            float t = seconds > 0 ? PixUtil.Clamp(elapsed / seconds, 0f, 1f) : 1f;
            Alpha = MathHelper.Lerp(fromAlpha, toAlpha, t);
        }

        public override void Draw()
        {
            if (Alpha <= 0)
            {
                return;
            }
            PixGame game = PixGame.Instance;
            PixColor drawColor = color;
            // Alpha replaces the colour's own alpha, scaled to a byte, so 0.5 becomes 127.
            drawColor.A = (byte)(Alpha * 255);
            game.UIGraphicsContext.DrawRectangle(new Rectangle(0, 0, game.ScreenWidth, game.ScreenHeight), drawColor, depth);
        }
    }
}
