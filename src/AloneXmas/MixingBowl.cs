/*
 * Mixing bowl that collects cookie ingredients by name. Names arrive through AddIngredient, either
 * from IngredientItem.ItemInteract or from the bowl's own ItemInteract. Rice and repeated names
 * are refused with a spoken line. When four distinct names are stored, a completion line follows
 * the check line and the bowl renames itself Cookie Dough.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class MixingBowl : InventoryItem
    {
        /// <summary>
        /// Keys are ingredient names; only the presence of a key is checked, and the values are
        /// only ever set to true.
        /// </summary>
        Dictionary<string, bool> ingredients = new Dictionary<string, bool>();

        public bool HaveAllIngredients
        {
            get
            {
                // Any four distinct accepted names count; they are not matched against a fixed
                // list.
                return ingredients.Count == 4;
            }
        }

        public MixingBowl()
            : base("MixingBowl")
        {
            this.Name = "Mixing Bowl";
            this.IsItemInteractable = true;
        }

        public void AddIngredient(string ingredientName)
        {
            // Rice is refused before the duplicate check, so it is never stored.
            if (ingredientName == "Rice")
            {
                AdventureGameState.Instance.Player.SayText(
                    "Rice? In cookies?\n" +
                    "I don't think so!",
                2);
                return;
            }

            if (ingredients.ContainsKey(ingredientName))
            {
                AdventureGameState.Instance.Player.SayText("I've already added\nthe " + ingredientName + ".",
                    2);
                return;
            }

            ingredients[ingredientName] = true;
            // Checked after the insert, so only the add that reaches four entries passes the
            // completion line as SayText's callback.
            Action onComplete = HaveAllIngredients ? () =>
                {
                    AdventureGameState.Instance.Player.SayText(
                        "That's all of\n" +
                        "the ingredients!",
                        2);
                } : null;
            AdventureGameState.Instance.Player.SayText(ingredientName + ", check!", 2, onComplete);

            PixGame.Instance.PlaySound("DefaultItem");

            // Once complete, the bowl takes the name Cookie Dough with a singular name.
            if (HaveAllIngredients)
            {
                Name = "Cookie Dough";
                IsNamePlural = false;
            }
        }

        public override bool CanItemInteract(InventoryItem item)
        {
            return item is IngredientItem;
        }

        public override string GetItemInteractText(InventoryItem item)
        {
            if (item is IngredientItem)
            {
                return "Add " + item.Name + " to Bowl";
            }
            else
            {
                return null;
            }
        }

        public override bool ItemInteract(InventoryItem item)
        {
            if (item is IngredientItem)
            {
                AddIngredient(item.Name);
                // The ingredient switches to its Used frame whether or not AddIngredient accepted
                // it.
                item.Animation.PlaySequence("Used");
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
