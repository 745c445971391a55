/*
 * Keeps a capped list of particles whose behaviour comes from registered particle types. Emit
 * creates a particle and lets its type initialise it, Update ages each particle and lets its type
 * move it, and Draw fills one pixelScale-sized square per particle in the world graphics context.
 * A particle leaves the list when its type's update returns false or its age reaches a positive
 * duration.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Square particles of one art pixel each, of named types, drawn in world space.
    /// </summary>
    public class PixelParticleSystem
    {
        /// <summary>
        /// Side length of each drawn square, in screen pixels.
        /// </summary>
        private int pixelScale;
        private int maxParticles;
        private Dictionary<string, PixParticleType> types = new Dictionary<string, PixParticleType>();
        private List<PixParticle> particles = new List<PixParticle>();
        private bool singleDepth;
        private PixScene scene;

        public PixelParticleSystem(int pixelScale, int maxParticles)
        {
            this.pixelScale = pixelScale;
            this.maxParticles = maxParticles;
        }

        /// <summary>
        /// All particles are drawn at the depth of the first one.
        /// </summary>
        public void MakeSingleDepth(bool singleDepth)
        {
            this.singleDepth = singleDepth;
        }

        public void AddParticleType(string name, PixParticleType type)
        {
            // Registering a name a second time replaces the earlier type.
            types[name] = type;
        }

        public void SetScene(PixScene scene)
        {
            this.scene = scene;
        }

        public void Clear()
        {
            particles.Clear();
        }

        public void Emit(string type, float x, float y, float depth, PixColor color)
        {
            Emit(type, x, y, 0, 0, depth, color);
        }

        public void Emit(string type, float x, float y, float dx, float dy, float depth, PixColor color)
        {
            // At the cap, new particles are dropped without replacing old ones.
            if (particles.Count >= maxParticles)
            {
                return;
            }
            // An unregistered type name makes the dictionary lookup throw.
            PixParticle particle = new PixParticle { X = x, Y = y, DX = dx, DY = dy, Depth = depth, Color = color, Type = types[type] };
            particle.Type.InitParticle(particle);
            particles.Add(particle);
        }

        public void Update(float secondsElapsed)
        {
            // RemoveAll runs the predicate once per particle, so aging and moving happen in this
            // same pass. A Duration of 0 or less means no time limit.
            particles.RemoveAll(particle =>
            {
                particle.Age += secondsElapsed;
                return !particle.Type.UpdateParticle(particle, secondsElapsed)
                    || (particle.Duration > 0 && particle.Age >= particle.Duration);
            });
        }

        public void Draw()
        {
            // Nothing is drawn until SetScene has been given a non-null scene.
            if (scene == null)
            {
                return;
            }
            PixGraphicsContext context = PixGame.Instance.GraphicsContext;
            foreach (PixParticle particle in particles)
            {
                // With single depth, every particle takes the first particle's depth, so they all
                // sort together as one layer.
                float depth = singleDepth ? particles[0].Depth : particle.Depth;
                // Positions are truncated to whole pixels.
                context.DrawRectangle(new Rectangle((int)particle.X, (int)particle.Y, pixelScale, pixelScale), particle.Color, depth);
            }
        }
    }
}
