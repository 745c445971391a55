using System;
using System.Text;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// An item that can be taken, held, dropped or thrown, and used on other objects. Items in a
    /// container stay in the scene at the container's item spot; a held item leaves the scene.
    /// </summary>
    public class InventoryItem : MovingRoomObject
    {
        public string ShortName { get { return Name; } }
        public bool IsNamePlural { get; set; }
        public bool IsDivisible { get; set; }
        public bool IsItemInteractable { get; set; }
        public bool NPCCanPickup { get; set; } = true;
        public string Sound { get { return "DefaultItem"; } }
        public ItemContainer Container { get; internal set; }

        /// <summary>
        /// In its room and in no container: neither held nor put away.
        /// </summary>
        internal bool IsLoose { get { return Container == null && Room != null && Room.Objects.Contains(this); } }

        public InventoryItem()
        {
        }

        public InventoryItem(string imageName)
            : this()
        {
            InitializeFromSimpleImage(imageName);
        }

        public virtual bool CanPickup()
        {
            return true;
        }

        /// <summary>
        /// Takes the item out of its room; returns the item held, or null when refused.
        /// </summary>
        public virtual InventoryItem Pickup(PixEntity entity, bool playSound)
        {
            if (!CanPickup())
            {
                return null;
            }
            if (Room != null)
            {
                Room.RemoveObject(this);
            }
            Container = null;
            DX = 0;
            DY = 0;
            if (playSound)
            {
                PixGame.Instance.PlaySound(Sound);
            }
            return this;
        }

        public virtual bool Drop(RoomObject entity, bool useMomentum)
        {
            Drop(entity.MidX - Width / 2, entity.BoundingBox.Bottom - Height, entity.Room);
            FloorLevel = Math.Max(entity.BoundingBox.Bottom, entity.Room.FloorMid);
            if (useMomentum)
            {
                DX = entity.DX;
                DY = -20 * PixGame.PixelScale;
            }
            return true;
        }

        public void Drop(float x, float y, Room room)
        {
            Container = null;
            X = x;
            Y = y;
            DX = 0;
            DY = 0;
            FloorLevel = room.FloorMid;
            room.AddObject(this);
        }

        public virtual void AppendTakeActionString(StringBuilder sb)
        {
            sb.Append("Take ");
            sb.Append(Name);
        }

        public virtual void AppendDropActionString(StringBuilder sb)
        {
            sb.Append("Drop ");
            sb.Append(Name);
        }

        public override void Update(float secondsElapsed)
        {
            if (Container != null && Container.Item == this)
            {
                Container.PlaceItem(this);
            }
            base.Update(secondsElapsed);
        }

        public override void Draw()
        {
            if (Container == null || Container.Open)
            {
                base.Draw();
            }
        }
    }
}
