/*
 * Inventory item that passes "BrotherPresent" to its base and carries the name Xmas Present.
 */
using AdventureLib;

namespace AloneXmas
{
    public class BrotherPresent : InventoryItem
    {
        public BrotherPresent()
            : base("BrotherPresent")
        {
            this.Name = "Xmas Present";
        }
    }
}
