/*
 * A TiledObject made from a base image name and segment count, adding nothing of its own.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Fence : TiledObject
	{
		public Fence(string baseName, int numSegments)
			: base(baseName, numSegments)
		{
		}
	}
}
