/*
 * Base for indoor rooms. It passes placement straight to Room and fixes the background color at
 * RGB 24, 87, 104.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class InsideRoom : Room
	{
		public override PixColor BackgroundColor { get { return new PixColor(24, 87, 104); } }

		public InsideRoom(string zone, float startX, float startY, string backdropName)
			: base(zone, startX, startY, backdropName)
		{
		}
	}
}
