/*
 * A snowman that always accepts a held item and takes only a Branch. Its look text depends on
 * whether it holds one.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Snowman : ItemContainer
	{
		public override string LookAtString
		{
			get
			{
				// With an item held, the snowman gets praise; without one, the arm apology.
				if (Item != null)
					return "We did a pretty good\njob making him.";
				else
					return "Sorry about the\narm, dude!";
			}
		}

		public Snowman()
		{
			Image = PixGame.Instance.GetImage("Snowman");

			Open = true;
			ItemXOffset = PixGame.PixelScale * 10;
			ItemYOffset = PixGame.PixelScale * 11;
			ItemDepthOffset = 0.01f;

			Name = "Snowman";
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			// The text is built for any item. CanItemInteract is what limits it to a Branch.
			return "Put " + item.ShortName + " on Snowman";
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			return item is Branch;
		}
	}
}
