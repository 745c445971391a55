/*
 * Inventory item for one cookie ingredient; the ingredient string names both the image and the
 * item. It has two frames, Unused and Used. Using it on a MixingBowl passes its name to
 * AddIngredient and switches it to the Used frame, which is the same result as the bowl's own
 * ItemInteract.
 */
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class IngredientItem : InventoryItem
    {
        public IngredientItem(string ingredient, int width, int height)
            : base()
        {
            Animation = new PixAnimation(PixGame.Instance.GetImage(ingredient), width * PixGame.PixelScale, height * PixGame.PixelScale);

            Animation.AddSequence("Unused", new int[] {0}, 0, false);
            Animation.AddSequence("Used", new int[] {1}, 0, false);

            this.Name = ingredient;
            this.IsItemInteractable = true;
            this.IsNamePlural = true;
        }

        /// <summary>
        /// Only a MixingBowl can be combined with an ingredient. For any other item the prompt text
        /// is null and ItemInteract returns false.
        /// </summary>
        public override bool CanItemInteract(InventoryItem item)
        {
            return item is MixingBowl;
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            if (item is MixingBowl)
            {
                return "Add " + this.Name + " to Bowl";
            }
            else
            {
                return null;
            }
        }

        public override bool ItemInteract(InventoryItem item)
        {
            if (item is MixingBowl)
            {
                (item as MixingBowl).AddIngredient(this.Name);
                // The Used frame is shown whether or not AddIngredient accepted the name, so Rice
                // or a repeated ingredient also switches frame.
                Animation.PlaySequence("Used");
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
