/*
 * The player character. It builds walk and stand animations from one sprite sheet and stops
 * sideways motion while on a ladder. When empty-handed and standing on the middle floor of an
 * outside room, it can make a Snowball.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class AlonePlayer : AdventurePlayer
	{
		public bool OnLadder { get; set; }

		public AlonePlayer()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Girl"), 7 * PixGame.PixelScale, 12 * PixGame.PixelScale);
			Animation.AddSequence("WalkLeft", new int[] { 0, 1 }, 0.0f, true, Step);
			Animation.AddSequence("Stand", new int[] { 0 }, 0.0f, true, Step);

			Animation.AddSequenceMirrorX("WalkRight", "WalkLeft");

			// StandLeft copies WalkLeft's frames with speed zero, so it stays on one frame.
			// StandRight is then mirrored from it, so this sequence must exist first.
			PixAnimationSequence standSequence = Animation.DuplicateSequence("WalkLeft");
			standSequence.Name = "StandLeft";
			standSequence.AnimationSpeed = 0.0f;
			Animation.AddSequence(standSequence);

			Animation.AddSequenceMirrorX("StandRight", "StandLeft");

			RunSpeed = 500 * PixGame.PixelScale;
			Depth = 0.3f;
		}

		protected override string GetDefaultItemActionString()
		{
			// The float equality holds only when the feet rest exactly on FloorMid. DX must also
			// be zero.
			if (DX == 0.0f && Room is OutsideRoom && Y == (Room.FloorMid - Height))
				return "Make a Snowball";
			return null;
		}


		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);

			if (OnLadder)
				DX = 0.0f;
		}

		protected override void DoDefaultItemAction()
		{
			if (Room is OutsideRoom && Y == (Room.FloorMid - Height))
			{
				PixGame.Instance.PlaySound("DefaultItem");

				Item = new Snowball();
			}
		}

		public override void DropItem()
		{
			// Only the LaundryRoom passes false; the base DropItem decides what that flag changes.
			DropItem(!(Room is LaundryRoom));
		}
	}
}
