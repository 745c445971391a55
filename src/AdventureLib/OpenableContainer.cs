using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// A container with a door, shown by the "Open"/"Closed" sequences; it starts closed.
    /// </summary>
    public class OpenableContainer : ItemContainer
    {
        public string OpenAnimationSequence { get; set; } = "Open";

        /// <summary>
        /// "Open" when closed and "Close" when open and empty; an open container with an item
        /// offers the item instead.
        /// </summary>
        public override string ActionString
        {
            get { return !Open ? "Open" : Item == null ? "Close" : base.ActionString; }
            set { base.ActionString = value; }
        }

        public virtual bool OpenContainer(RoomObject entity)
        {
            Open = true;
            Animation.PlaySequence(OpenAnimationSequence);
            PixGame.Instance.PlaySound("Click", Volume);
            return true;
        }

        public void CloseContainer(RoomObject entity)
        {
            Open = false;
            Animation.PlaySequence("Closed");
            PixGame.Instance.PlaySound("Click", Volume);
        }

        public override bool Interact(RoomObject entity)
        {
            if (!Open)
            {
                return OpenContainer(entity);
            }
            if (Item == null)
            {
                CloseContainer(entity);
                return true;
            }
            return false;
        }
    }
}
