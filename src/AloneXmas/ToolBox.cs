/*
 * Dad's toolbox, which accepts a Wrench only while Dad is working left. Then it consumes the
 * wrench, clears its look text and sets Dad.HaveWrench. Otherwise the player declines.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class ToolBox : InteractableEntity
	{
		/// <summary>
		/// Dad must be set before any Wrench is used, since ItemInteract reads Dad.WorkingLeft.
		/// </summary>
		public Dad Dad { get; set; }

		public ToolBox()
		{
			Image = PixGame.Instance.GetImage("ToolBox");
			Depth += 0.1f;

			Name = "Toolbox";
			LookAtString = "Dad loves his Toolbox.\nLooks like he is missing\nsomething, though...";
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			return item is Wrench;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (item is Wrench)
				return "Put Wrench in Toolbox";
			return null;
		}

		public override bool ItemInteract(InventoryItem item)
		{
			if (item is Wrench)
			{
				if (Dad.WorkingLeft)
				{
					AdventureGameState.Instance.Player.Item = null;
					PixGame.Instance.PlaySound(item.Sound);
					// Clearing the look text drops the hint about a missing tool.
					LookAtString = null;
					Dad.HaveWrench = true;
					AdventureGameState.Instance.Player.SayText("That should help!");
					return true;
				}
				else
				{
					AdventureGameState.Instance.Player.SayText("I don't want Dad\nto see me...", 3.0f);
					return false;
				}
			}

			return false;
		}
	}
}
