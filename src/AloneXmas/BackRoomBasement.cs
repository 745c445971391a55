/*
 * An inside HouseFront room at three room widths on x and RoomHeight on y. It has a left exit and
 * walking capped 55 scaled pixels past its start.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class BackRoomBasement : InsideRoom
	{
		public BackRoomBasement()
			: base("HouseFront", RoomWidth * 3, RoomHeight, "BackRoomBasement")
		{
			AddLeftExit();
			EndMoveX = StartX + (PixGame.PixelScale * 55);
		}
	}
}
