/*
 * An inflatable Santa that bobs, loops sleigh bells at its own volume, and plays a ho-ho-ho now
 * and then. Poking it with a Branch makes it collapse, silences the bells and stops the laughter.
 * Instance holds the most recently constructed Santa.
 */
using System;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Santa : InteractableEntity
	{
		public static Santa Instance { get; set; }

		private float nextHo = 2.0f;
		private PixSoundInstance sleighBells;

		public bool Collapsed { get; set; }

		public Santa()
		{
			// Each construction replaces the static Instance.
			Instance = this;

			Animation = new PixAnimation(PixGame.Instance.GetImage("Santa"), 22 * PixGame.PixelScale, 29 * PixGame.PixelScale);
			Animation.AddSequence("Bobble", new int[] { 0, 1, 0, 2, 2, 0, 0, 1, 1, 0, 0, 0, 2 }, 1.0f, true);
			Animation.AddSequence("Collapse", new int[] { 0, 3, 4 }, 1.0f, false);

			Name = "Inflatable Santa";
			LookAtString = "Mr. Peabody has such\npoor taste...";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();

			if (!Collapsed)
			{
				// The loop starts silent; Update raises it to Volume on each frame. A collapsed
				// Santa never starts it.
				sleighBells = PixGame.Instance.StartSound("SleighBells", true);
				sleighBells.SetVolume(0.0f);
			}
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();

			if (sleighBells != null)
			{
				sleighBells.Stop();
				sleighBells = null;
			}
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (!Collapsed)
			{
				// The first laugh comes after 2 seconds. Each later delay is 5 plus three times a
				// draw from PixGame.Random. Once Collapsed is set, the countdown stops.
				if (nextHo > 0.0f)
				{
					nextHo -= secondsElapsed;
					if (nextHo <= 0.0f)
					{
						// At zero volume the laugh is skipped, but the timer still resets.
						if (Volume > 0.0f)
							PixGame.Instance.PlaySound("SantaHoHoHo", Volume);
						nextHo = 5.0f + PixGame.Random.Next() * 3.0f;
					}
				}
			}

			if (sleighBells != null)
				sleighBells.SetVolume(Volume);
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			return item is Branch;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (item is Branch)
				return "Poke Santa with Branch";
			return null;
		}

		public override bool ItemInteract(InventoryItem item)
		{
			if (item is Branch)
			{
				// The achievement is awarded only when an achievement interface exists.
				if (AppStore.AchievementInterface != null)
					AppStore.AchievementInterface.AwardAchievement("SantaDeflated");

				AdventureGameState.Instance.Player.Item = null;

				Animation.PlaySequence("Collapse");
				// A later Branch finds the bells already stopped and cleared.
				if (sleighBells != null)
				{
					sleighBells.Stop();
					sleighBells = null;
				}

				PixGame.Instance.PlaySound("SantaCollapse");

				LookAtString = "Much better!";
				// Collapsed keeps the bells from restarting if Santa is re-added to the game.
				Collapsed = true;
				AdventureGameState.Instance.Player.SayText("Take that!");

				return true;
			}

			return false;
		}
	}
}
