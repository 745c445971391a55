/*
 * Inventory item named Tape, with a plural name and marked as not divisible.
 */
using AdventureLib;

namespace AloneXmas
{
    public class Tape : InventoryItem
    {
        public Tape()
            : base("Tape")
        {
            this.Name = "Tape";
            this.IsNamePlural = true;
            this.IsDivisible = false;
        }
    }
}
