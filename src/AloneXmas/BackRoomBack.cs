/*
 * An outside room three room widths left of the origin in the HouseBack zone. It has a right exit,
 * front fence pieces, a bush near its right end, and a snowman that starts out holding a Branch.
 */
using PixelEngine;
using AdventureLib;

namespace AloneXmas
{
	public class BackRoomBack : OutsideRoom
	{
		public BackRoomBack()
			: base("HouseBack", -RoomWidth * 3, -10000.0f, "BackRoomBack")
		{
			AddRightExit();

			SimpleObject front = new SimpleObject("FrontFenceStartBlocked");
			front.Depth = 0.91f;
			// The blocked fence start sits one scaled pixel left of StartX, and the tiled fence
			// begins five scaled pixels in.
			AddObject(front, -PixGame.PixelScale, FloorFront);

			TiledObject frontFence = new TiledObject("FrontFence", 11, false, false);
			frontFence.Depth = 0.91f;
			AddObject(frontFence, PixGame.PixelScale * 5, FloorBack);

			SimpleObject bush = new SimpleObject("FlowerBush");
			bush.X = EndX - (PixGame.PixelScale * 45);
			bush.Y = FloorBack - bush.Height;
			AddObject(bush);

			// The snowman is placed before its Branch is added, so the item is attached to an
			// already placed container.
			Snowman snowman = new Snowman();
			snowman.X = StartX + (PixGame.PixelScale * 30);
			snowman.Y = FloorMid - snowman.Height;
			AddObject(snowman);

			// Add branch to snowman
			snowman.AddItem(new Branch(), true);
		}
	}
}
