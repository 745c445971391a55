namespace PixelEngine
{
    /// <summary>
    /// Anything that lives in a scene and gets updated and drawn.
    /// </summary>
    public class PixObject
    {
        public PixScene Scene { get; private set; }

        internal bool UseCamera { get; set; } = true;

        public virtual void SetScene(PixScene scene)
        {
            Scene = scene;
        }

        public virtual void AddedToGame()
        {
        }

        public virtual void RemovedFromGame()
        {
        }

        public virtual void Update(float secondsElapsed)
        {
        }

        public virtual void Draw()
        {
        }
    }
}
