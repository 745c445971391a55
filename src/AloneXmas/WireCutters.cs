/*
 * Inventory item named Wire Cutters, with a plural name and marked as divisible.
 */
using AdventureLib;

namespace AloneXmas
{
    public class WireCutters : InventoryItem
    {
        public WireCutters()
            : base("WireCutters")
        {
            this.Name = "Wire Cutters";
            this.IsNamePlural = true;
            this.IsDivisible = true;
        }
    }
}
