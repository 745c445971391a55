/*
 * Inventory item named Cookies, with a plural name and marked as divisible.
 */
using AdventureLib;

namespace AloneXmas
{
    public class Cookies : InventoryItem
    {
        public Cookies()
            : base("Cookies")
        {
            this.Name = "Cookies";
            this.IsNamePlural = true;
            this.IsDivisible = true;
        }
    }
}
