using System.Linq;

namespace AdventureLib
{
    /// <summary>
    /// Holds one Item, shown at ItemXOffset/ItemYOffset (the item's bottom) from the container's
    /// top-left and ItemDepthOffset in front of it.
    /// </summary>
    public class ItemContainer : InteractableEntity
    {
        public InventoryItem Item { get; set; }
        public bool Open { get; set; }
        public float ItemXOffset { get; set; }
        public float ItemYOffset { get; set; }
        public float ItemDepthOffset { get; set; } = 0.01f;

        public virtual bool AddItem(InventoryItem item, bool force)
        {
            if (Item != null && !force)
            {
                return false;
            }
            if (force && Room != null)
            {
                // A forced add replaces what was shown here before (dough turning into cookies).
                foreach (InventoryItem old in Room.Objects.OfType<InventoryItem>().Where(o => o.Container == this && o != item)
                    .ToList())
                {
                    old.Container = null;
                    Room.RemoveObject(old);
                }
            }
            Item = item;
            item.Container = this;
            PlaceItem(item);
            if (Room != null)
            {
                Room.AddObject(item);
            }
            return true;
        }

        public virtual bool RemoveItem(InventoryItem item, bool force)
        {
            if (Item != item)
            {
                return false;
            }
            Item = null;
            item.Container = null;
            return true;
        }

        /// <summary>
        /// Puts a held item into the container; the default item action of containers.
        /// </summary>
        public override bool CanItemInteract(InventoryItem item)
        {
            return Open && Item == null && GetItemInteractText(item) != null;
        }

        public override bool ItemInteract(InventoryItem item)
        {
            if (!AddItem(item, false))
            {
                return false;
            }
            // AddItem may swap the held item (the oven turns the bowl into dough); either way it is in.
            AdventureGameState.Instance.Player.Item = null;
            return true;
        }

        internal void PlaceItem(InventoryItem item)
        {
            item.X = X + ItemXOffset;
            item.Y = Y + ItemYOffset - item.Height;
            item.Depth = Depth - ItemDepthOffset;
        }
    }
}
