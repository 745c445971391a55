/*
 * One particle's mutable state. Its PixParticleType sets Duration when the particle starts and, by
 * default, moves X and Y by DX and DY per second.
 */
namespace PixelEngine
{
    public class PixParticle
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float DX { get; set; }
        public float DY { get; set; }
        public float Depth { get; set; }
        public PixColor Color { get; set; }
        public float Age { get; set; }
        /// <summary>
        /// Seconds the particle lives; 0 lives until cleared.
        /// </summary>
        public float Duration { get; set; }
        internal PixParticleType Type { get; set; }
    }
}
