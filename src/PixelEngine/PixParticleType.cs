namespace PixelEngine
{
    /// <summary>
    /// How particles of one kind start and move. UpdateParticle returns false to end a particle.
    /// </summary>
    public class PixParticleType
    {
        public float Duration { get; set; }

        public virtual void InitParticle(PixParticle particle)
        {
            particle.Duration = Duration;
        }

        public virtual bool UpdateParticle(PixParticle particle, float secondsElapsed)
        {
            particle.X += particle.DX * secondsElapsed;
            particle.Y += particle.DY * secondsElapsed;
            return true;
        }
    }
}
