namespace AdventureLib
{
    /// <summary>
    /// Something the player can look at, act on, or use a held item on.
    /// </summary>
    public class InteractableEntity : RoomObject
    {
        public string Name { get; set; }
        public virtual string LookAtString { get; set; }

        /// <summary>
        /// The verb of the primary action; null when there is none.
        /// </summary>
        public virtual string ActionString { get; set; }

        public InteractableEntity()
        {
            CollisionGroups.Add("Interactable");
        }

        public virtual bool Interact(RoomObject entity)
        {
            return false;
        }

        public virtual bool CanItemInteract(InventoryItem item)
        {
            return false;
        }

        public virtual string GetItemInteractText(InventoryItem item)
        {
            return null;
        }

        public virtual bool ItemInteract(InventoryItem item)
        {
            return false;
        }
    }
}
