/*
 * Inventory item named Cookie Dough, with a plural name and marked as not divisible.
 */
using AdventureLib;

namespace AloneXmas
{
    public class CookieDough : InventoryItem
    {
        public CookieDough()
            : base("CookieDough")
        {
            this.Name = "Cookie Dough";
            this.IsNamePlural = true;
            this.IsDivisible = false;
        }
    }
}
