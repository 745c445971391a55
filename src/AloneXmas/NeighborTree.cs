/*
 * The neighbour's open tree, holding an item that can be taken only after the power cord is cut
 * with WireCutters. Cutting sets a flag, turns the lights off, consumes the cutters and says
 * "Snip!". The flag also picks the sequence whenever the tree re-enters the game.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class NeighborTree : ItemContainer
	{
		private bool cut;

		public NeighborTree()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Tree"), 17 * PixGame.PixelScale, 24 * PixGame.PixelScale);
			Animation.AddSequence("Off", new int[] { 0 }, 0.0f, false);
			Animation.AddSequence("Twinkle", new int[] { 1, 2, 2, 1, 1, 2 }, 1.5f, true);

			LookAtString = "Pretty poor job\nof stringing lights.";

			Name = "Mr. Peabody's Tree";
			// Items sit one tree height below the container's top.
			ItemYOffset = Height;
			Open = true;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();

			Animation.PlaySequence(cut ? "Off" : "Twinkle");
		}

		public override bool RemoveItem(InventoryItem item, bool force)
		{
			if (!cut)
			{
				// Before the cut, every removal attempt is refused and the player speaks a
				// warning.
				AdventureGameState.Instance.Player.SayText("I don't want to\nelectrocute myself!", 2.0f);
				return false;
			}

			// The container's current Item is made visible and full size, not the passed item,
			// before the base removes it.
			Item.Visible = true;
			Item.Scale = 1.0f;
			return base.RemoveItem(item, force);
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			return item is WireCutters;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (item is WireCutters)
				return "Cut Power Cord";
			return null;
		}

		public override bool ItemInteract(InventoryItem item)
		{
			if (item is WireCutters)
			{
				cut = true;
				PixGame.Instance.PlaySound("Click", Volume);
				Animation.PlaySequence("Off");
				// The cutters are used up by clearing the player's held item.
				AdventureGameState.Instance.Player.Item = null;
				AdventureGameState.Instance.Player.SayText("Snip!");

				return true;
			}
			return false;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
		}
	}
}
