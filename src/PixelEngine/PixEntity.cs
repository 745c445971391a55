/*
 * A scene object with a position, a velocity and a look taken from an animation or a still image.
 * Update moves it by DX and DY per second and advances the animation. Draw uses the animation's
 * current frame if there is an animation, or else the whole image; Width and Height follow the
 * same preference, scaled.
 */
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// A positioned object drawn from an animation or a single image.
    /// </summary>
    public class PixEntity : PixObject
    {
        /// <summary>
        /// Set in the constructor from the game's world context, then replaced in SetScene by the
        /// world or UI context depending on UseCamera.
        /// </summary>
        protected PixGraphicsContext graphicsContext;

        public float X { get; set; }
        public float Y { get; set; }
        public float DX { get; set; }
        public float DY { get; set; }
        public float Depth { get; set; } = 0.5f;
        public float Scale { get; set; } = 1.0f;
        public bool Visible { get; set; } = true;
        public PixAnimation Animation { get; set; }
        public PixImage Image { get; set; }
        public PixColor Color { get; set; } = PixColor.White;

        public virtual float Width
        {
            get
            {
                if (Animation != null)
                {
                    return Animation.FrameWidth * Scale;
                }
                // With neither an animation nor an image the size is 0, so BoundingBox is empty at
                // X, Y.
                return Image != null ? Image.Width * Scale : 0;
            }
        }

        public virtual float Height
        {
            get
            {
                if (Animation != null)
                {
                    return Animation.FrameHeight * Scale;
                }
                return Image != null ? Image.Height * Scale : 0;
            }
        }

        public float MidX { get { return X + Width / 2; } }
        public float MidY { get { return Y + Height / 2; } }

        public virtual Rectangle BoundingBox
        {
            // Casting truncates, so an entity at X 3.7 with width 5.6 gives a box starting at 3
            // with width 5.
            get { return new Rectangle((int)X, (int)Y, (int)Width, (int)Height); }
        }

        public PixEntity()
        {
            // This is null when no game exists yet, and Draw then does nothing until SetScene
            // assigns a context.
            graphicsContext = PixGame.Instance != null ? PixGame.Instance.GraphicsContext : null;
        }

        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            graphicsContext = UseCamera ? PixGame.Instance.GraphicsContext : PixGame.Instance.UIGraphicsContext;
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // Velocity is in units per second: DX 40 over 0.25 s moves the entity 10.
            X += DX * secondsElapsed;
            Y += DY * secondsElapsed;
            if (Animation != null)
            {
                Animation.Update(secondsElapsed);
            }
        }

        public override void Draw()
        {
            if (!Visible || graphicsContext == null)
            {
                return;
            }
            if (Animation != null)
            {
                // Mirroring comes from the current sequence's MirrorX flag.
                graphicsContext.DrawImage(Animation.Image, X, Y, Depth, Animation.CurrentFrameRectangle, Color, Scale,
                    Animation.CurrentSequence != null && Animation.CurrentSequence.MirrorX);
            }
            else if (Image != null)
            {
                graphicsContext.DrawImage(Image, X, Y, Depth, new Rectangle(0, 0, Image.Width, Image.Height), Color, Scale, false);
            }
        }
    }
}
