/*
 * An outside room two room widths left of the origin with a left exit, a ladder and two bushes.
 * Its right side opens only while the garage door is open.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Backyard : OutsideRoom
	{
		public Backyard()
			: base("HouseBack", -RoomWidth * 2, -10000.0f, "Backyard")
		{
			AddLeftExit();

			Ladder ladder = new Ladder();
			ladder.X = StartX + (PixGame.PixelScale * 50);
			ladder.FloorLevel = FloorMid;
			// The ladder's FloorLevel is set before adding, so AddObject gets the FloorMid value.
			AddObject(ladder, ladder.FloorLevel);

			SimpleObject bush = new SimpleObject("FlowerBush");
			bush.X = StartX + (PixGame.PixelScale * 40);
			bush.Y = FloorBack - bush.Height;
			AddObject(bush);

			bush = new SimpleObject("FlowerBush");
			bush.X = StartX + (PixGame.PixelScale * 90);
			bush.Y = FloorBack - bush.Height;
			AddObject(bush);
		}

		public override bool HasRightExit
		{
			// The Garage is looked up by name on each read, so the right exit follows the door's
			// current frame and needs a room registered as "Garage".
			get { return ((Garage)AdventureGameState.Instance.GetRoom("Garage")).GarageDoor.Open; }
		}

		public override bool HasObjectRight(float y)
		{
			return HasRightExit;
		}
	}
}
