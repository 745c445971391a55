/*
 * Holds the scene's objects in a list whose order sets the update and draw order, along with the
 * camera position and its downward speed. Add and remove are idempotent and call each object's
 * hooks. Update and Draw iterate over a copy, so objects can add or remove objects during the
 * pass. CheckClosestCollision scans the collidable objects for the nearest overlap within a group.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// The objects in play and the camera over them. Objects may be added or removed while the
    /// scene updates.
    /// </summary>
    public class PixScene
    {
        private List<PixObject> objects = new List<PixObject>();

        public IReadOnlyList<PixObject> Objects { get { return objects; } }
        public float CameraX { get; set; }
        public float CameraY { get; set; }
        /// <summary>
        /// Camera speed down, in art pixels per second.
        /// </summary>
        public float CameraDY { get; set; }

        public bool Contains(PixObject obj)
        {
            return objects.Contains(obj);
        }

        public void AddObject(PixObject obj)
        {
            AddObject(obj, true);
        }

        /// <summary>
        /// useCamera false keeps the object in screen space.
        /// </summary>
        public void AddObject(PixObject obj, bool useCamera)
        {
            // Null objects and objects already present are ignored, so AddedToGame runs once per
            // membership.
            if (obj == null || objects.Contains(obj))
            {
                return;
            }
            // UseCamera and the scene are set before AddedToGame, so the hook already sees both.
            obj.UseCamera = useCamera;
            objects.Add(obj);
            obj.SetScene(this);
            obj.AddedToGame();
        }

        public void RemoveObject(PixObject obj)
        {
            // RemovedFromGame is called only when the object was actually present.
            if (objects.Remove(obj))
            {
                obj.RemovedFromGame();
            }
        }

        public void Update(float secondsElapsed)
        {
            // CameraDY is in art pixels, so it is multiplied by PixelScale. For example, CameraDY
            // 10 with PixelScale 4 over 0.5 seconds moves CameraY by 20.
            CameraY += CameraDY * PixGame.PixelScale * secondsElapsed;
            // The copy keeps the loop valid when objects change the list; objects added during the
            // pass first update on the next frame.
            foreach (PixObject obj in objects.ToArray())
            {
                // Skips any object that an earlier object removed during this pass.
                if (objects.Contains(obj))
                {
                    obj.Update(secondsElapsed);
                }
            }
        }

        public void Draw()
        {
            // Draw also iterates over a copy, but it has no membership check, because drawing is
            // not expected to change the list.
            foreach (PixObject obj in objects.ToArray())
            {
                obj.Draw();
            }
        }

        /// <summary>
        /// Among enabled objects in collisionGroup whose boxes overlap obj's box, this returns the
        /// one whose midpoint is nearest obj's midpoint. It returns null when none overlap, and on
        /// a tie the one earlier in the list wins.
        /// </summary>
        public Pix2DCollidableObject CheckClosestCollision(Pix2DCollidableObject obj, string collisionGroup)
        {
            Rectangle box = obj.BoundingBox;
            Pix2DCollidableObject closest = null;
            float closestDistance = float.MaxValue;
            foreach (Pix2DCollidableObject other in objects.OfType<Pix2DCollidableObject>())
            {
                if (other == obj || !other.CollisionEnabled || !other.CollisionGroups.Contains(collisionGroup)
                    || !other.BoundingBox.Intersects(box))
                {
                    continue;
                }
                float distance = Vector2.Distance(new Vector2(obj.MidX, obj.MidY), new Vector2(other.MidX, other.MidY));
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closest = other;
                }
            }
            return closest;
        }
    }
}
