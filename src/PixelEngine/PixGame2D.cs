/*
 * Adds camera properties to PixGame that read and write the current Scene's camera, plus an
 * Instance accessor that returns the running game only when it is a PixGame2D.
 */
namespace PixelEngine
{
    /// <summary>
    /// A PixGame with a 2D camera over its scene.
    /// </summary>
    public class PixGame2D : PixGame
    {
        public static new PixGame2D Instance
        {
            // The "as" cast yields null when the running game is a plain PixGame rather than a
            // PixGame2D.
            get { return PixGame.Instance as PixGame2D; }
        }

        /// <summary>
        /// The camera properties hold no state of their own: each get and set goes to whatever
        /// Scene the game has at that moment.
        /// </summary>
        public float CameraX
        {
            get { return Scene.CameraX; }
            set { Scene.CameraX = value; }
        }

        public float CameraY
        {
            get { return Scene.CameraY; }
            set { Scene.CameraY = value; }
        }

        public float CameraDY
        {
            get { return Scene.CameraDY; }
            set { Scene.CameraDY = value; }
        }

        public PixGame2D(int width, int height)
            : base(width, height)
        {
        }
    }
}
