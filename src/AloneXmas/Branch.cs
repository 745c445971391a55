/*
 * Inventory item that passes "Branch" to its base and carries the name Branch.
 */
using AdventureLib;

namespace AloneXmas
{
    public class Branch : InventoryItem
    {
        public Branch()
            : base("Branch")
        {
            this.Name = "Branch";
        }
    }
}
