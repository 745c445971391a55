/*
 * Base for outdoor rooms. It passes placement straight to Room and uses the same fixed RGB 24, 87,
 * 104 background as InsideRoom.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class OutsideRoom : Room
	{
		public override PixColor BackgroundColor { get { return new PixColor(24, 87, 104); } }

		public OutsideRoom(string zone, float startX, float startY, string backdropName)
			: base(zone, startX, startY, backdropName)
		{
		}
	}
}
