using AdventureLib;

namespace AloneXmas
{
    public class Milk : InventoryItem
    {
        public Milk()
            : base("Milk")
        {
            // Plural but not divisible.
            this.Name = "Milk";
            this.IsNamePlural = true;
            this.IsDivisible = false;
        }
    }
}
