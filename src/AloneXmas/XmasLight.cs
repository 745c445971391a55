/*
 * Inventory item that passes "XmasLight" to its base and carries the name Xmas Light.
 */
using AdventureLib;

namespace AloneXmas
{
    public class XmasLight : InventoryItem
    {
        public XmasLight():base("XmasLight")
        {
            this.Name = "Xmas Light";
        }
    }
}
