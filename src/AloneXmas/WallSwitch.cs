/*
 * A small wall switch that runs its SwitchAction on interaction when one is set.
 */
using System;
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class WallSwitch : InteractableEntity
	{
		public Action SwitchAction { get; set; }

		public WallSwitch()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("WallSwitch"), 3 * PixGame.PixelScale, 3 * PixGame.PixelScale);
			Animation.AddSequence("Default", new int[] { 0 }, 0.0f, false);
		}

		public override bool Interact(RoomObject entity)
		{
			if (SwitchAction != null)
				SwitchAction();
			// The interaction counts as handled even when no action is set.
			return true;
		}
	}
}
