/*
 * An inside HouseFront room at three room widths, where walking ends 55 scaled pixels past StartX.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class BackRoomFront : InsideRoom
	{
		public BackRoomFront()
			: base("HouseFront", RoomWidth * 3, 0.0f, "BackRoomFront")
		{
			EndMoveX = StartX + (PixGame.PixelScale * 55);
		}
	}
}
