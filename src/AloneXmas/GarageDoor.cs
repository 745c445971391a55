/*
 * A garage door whose state lives entirely in its animation frame: frame 0 is closed, frame 2 is
 * open, frame 1 lies between them. Toggle plays the transition that matches the current frame, and
 * Open reads the frame back.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class GarageDoor : RoomObject
	{
		public GarageDoor()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("GarageDoor"), 27 * PixGame.PixelScale, 25 * PixGame.PixelScale);
			Animation.AddSequence("Closed", new int[] { 0 }, 0.0f, false);
			Animation.AddSequence("Close", new int[] { 1, 0 }, 0.6f, false);
			Animation.AddSequence("Opened", new int[] { 2 }, 0.0f, false);
			Animation.AddSequence("Open", new int[] { 1, 2 }, 0.6f, false);

			Depth = 0.30f;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// On entering the game, the door shows the still frame matching its current Open
			// value.
			Animation.PlaySequence((Open ? "Opened" : "Closed"));
		}

		public void Toggle()
		{
			// Frame 1 matches neither case, so a toggle during the swing is ignored and plays no
			// sound.
			switch (Animation.CurrentSequence.Frames[Animation.CurrentFrame])
			{
				case 0:
					Animation.PlaySequence("Open");
					PixGame.Instance.PlaySound("GarageDoor");
					break;
				case 2:
					Animation.PlaySequence("Close");
					PixGame.Instance.PlaySound("GarageDoor");
					break;
			}
		}

		/// <summary>
		/// Only frame 2 counts as open, so the door reports closed for the whole opening swing.
		/// </summary>
		public bool Open { get { return (Animation.CurrentSequence.Frames[Animation.CurrentFrame] == 2); } }
	}
}
