/*
 * Inventory item that passes "BrotherStocking" to its base and carries the name Stocking.
 */
using AdventureLib;

namespace AloneXmas
{
    public class BrotherStocking : InventoryItem
    {
        public BrotherStocking()
            : base("BrotherStocking")
        {
            this.Name = "Stocking";
        }
    }
}
