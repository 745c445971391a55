using System.Collections.Generic;

namespace PixelEngine
{
    /// <summary>
    /// One screen of the game (logo, play, menu). UIElements are its UI roots, drawn bottom to top.
    /// </summary>
    public class PixGameState
    {
        public List<UIElement> UIElements { get; } = new List<UIElement>();

        public virtual void Start()
        {
        }

        public virtual void Stop()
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
