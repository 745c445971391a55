/*
 * Extends the base particle type with a random spread at creation. On each update it adds gravity,
 * holds the particle at a floor at BaseY and can fade its alpha over its lifetime. It never ends a
 * particle itself.
 */
namespace PixelEngine
{
    /// <summary>
    /// Ballistic particle: random spread, gravity, resting on BaseY, optional fade.
    /// </summary>
    public class SimplePhysicsParticle : PixParticleType
    {
        public float DurationRand { get; set; }
        public float DX { get; set; }
        public float DY { get; set; }
        public float VelocityRand { get; set; }
        public float Gravity { get; set; }
        public bool Fade { get; set; }
        /// <summary>
        /// float.MaxValue leaves the particle with no floor.
        /// </summary>
        public float BaseY { get; set; } = float.MaxValue;

        public override void InitParticle(PixParticle particle)
        {
            base.InitParticle(particle);
            PixRandom random = PixGame.Random;
            // The random terms are added to whatever the base type and the emitter already set.
            particle.Duration += random.Next() * DurationRand;
            particle.DX += DX + (random.Next() * 2 - 1) * VelocityRand;
            particle.DY += DY + (random.Next() * 2 - 1) * VelocityRand;
        }

        public override bool UpdateParticle(PixParticle particle, float secondsElapsed)
        {
            // Gravity is applied before the base update moves the particle, so this frame's step
            // already includes it.
            particle.DY += Gravity * secondsElapsed;
            base.UpdateParticle(particle, secondsElapsed);
            // Once Y passes BaseY, the particle is set on BaseY and stopped.
            if (particle.Y > BaseY)
            {
                particle.Y = BaseY;
                particle.DX = 0;
                particle.DY = 0;
            }
            if (Fade && particle.Duration > 0)
            {
                PixColor color = particle.Color;
                // Alpha falls from 255 at birth to 0 at Duration, so halfway through it is 127.
                color.A = (byte)(255 * PixUtil.Clamp(1f - particle.Age / particle.Duration, 0f, 1f));
                particle.Color = color;
            }
            // Always true, so these particles are removed only by the system's Duration check.
            return true;
        }
    }
}
