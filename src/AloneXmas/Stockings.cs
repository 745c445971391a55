/*
 * The family stockings, whose look text and HasBrother state come from which sequence is showing.
 * Hanging a BrotherStocking switches to "WithBrother", consumes the item, and sends Brother to
 * find the stockings, thanking the player on arrival.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Stockings : InteractableEntity
	{
		/// <summary>
		/// No separate flag exists; the sequence name is the state.
		/// </summary>
		public bool HasBrother { get { return (Animation.CurrentSequence.Name == "WithBrother"); } }

		public override string LookAtString
		{
			get
			{
				if (HasBrother)
					return "All ready for Xmas!";
				return "Where is my little\nbrother's stocking?";
			}
		}

		public Stockings()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Stockings"), 17 * PixGame.PixelScale, 9 * PixGame.PixelScale);
			Animation.AddSequence("WithoutBrother", new int[] { 0 }, 0.0f, false);
			Animation.AddSequence("WithBrother", new int[] { 1 }, 0.0f, false);

			Name = "Xmas Stockings";
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			return item is BrotherStocking;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (item is BrotherStocking)
				return "Hang up Stocking";
			return null;
		}

		public override bool ItemInteract(InventoryItem item)
		{
			if (item is BrotherStocking)
			{
				if (AppStore.AchievementInterface != null)
					AppStore.AchievementInterface.AwardAchievement("Stocking");

				AdventureGameState.Instance.Player.Item = null;
				// The sound is read from the local item after the player's held item is cleared.
				PixGame.Instance.PlaySound(item.Sound);
				Animation.PlaySequence("WithBrother");

				// Brother must be active with a "FindObject" behavior. When it reaches these
				// stockings, the callback speaks and then resumes wandering.
				FindObjectBehavior brotherBehavior = Brother.Instance.GetBehavior("FindObject") as FindObjectBehavior;
				brotherBehavior.StartFindObject(this, delegate()
					{
						Brother.Instance.SayText("You found my Stocking!", 2.0f);
						Brother.Instance.StartWander();
					}, false, true);

				return true;
			}
			return false;
		}
	}
}
