/*
 * An outside HouseFront stretch starting 57 scaled pixels beyond three room widths. It holds an
 * eleven-segment front fence and a blocked fence end 66 scaled pixels in.
 */
using PixelEngine;
using AdventureLib;

namespace AloneXmas
{
	public class BackerYardFront : OutsideRoom
	{
		public BackerYardFront()
			: base("HouseFront", (RoomWidth * 3) + (PixGame.PixelScale * 57), 0, "FrontYard")
		{
			TiledObject frontFence = new TiledObject("FrontFence", 11, false, false);
			frontFence.Depth = 0.91f;

			SimpleObject end = new SimpleObject("FrontFenceEndBlocked");
			end.Depth = 0.91f;
			AddObject(end, PixGame.PixelScale * 66, FloorFront);

			AddObject(frontFence, 0, FloorBack);
		}
	}
}
