/*
 * The outside porch at the HouseBack origin. It has two nineteen-segment fences along EndY and a
 * window 15 scaled pixels from the right end.
 */
using PixelEngine;
using AdventureLib;

namespace AloneXmas
{
	public class Porch : OutsideRoom
	{
		public Porch()
			: base("HouseBack", 0.0f, -10000.0f, "Porch")
		{
			Fence porchFence = new Fence("PorchFence", 19);
			porchFence.Depth = 0.01f;
			AddObject(porchFence, 0.0f, EndY);

			Fence frontFence = new Fence("FrontFence", 19);
			// The front fence starts one scaled pixel before RoomWidth, so it meets the end of the
			// room.
			AddObject(frontFence, RoomWidth - PixGame.PixelScale, EndY);

			OutsideWindow window = new OutsideWindow();
			window.X = EndX - window.Width - (PixGame.PixelScale * 15);
			window.Y = StartY + (PixGame.PixelScale * 22);
			AddObject(window);
		}
	}
}
