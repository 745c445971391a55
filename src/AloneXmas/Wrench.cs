/*
 * Inventory item that passes "Wrench" to its base and carries the name Wrench.
 */
using AdventureLib;

namespace AloneXmas
{
    public class Wrench : InventoryItem
    {
        public Wrench()
            : base("Wrench")
        {
            this.Name = "Wrench";
        }
    }
}
