/*
 * The garage, one room width left in HouseBack. It holds a car with a trunk containing Tape, a
 * door, a wall switch that toggles the door, shelves with WireCutters, and a fridge with eggs. Its
 * exits depend on the player standing below FloorBack, and the left exit also needs the door open.
 * The door is exposed as GarageDoor so Backyard can read whether it is open.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Garage : InsideRoom
	{
		public GarageDoor GarageDoor { get; private set; }

		public Garage()
			: base("HouseBack", -RoomWidth, -10000.0f, "Garage")
		{
			// Car and trunk
			Car car = new Car();
			car.X = StartX + (PixGame.PixelScale * 10);
			car.Y = FloorMid - car.Height;
			AddObject(car);

			CarTrunk trunk = new CarTrunk();
			trunk.X = car.X;
			trunk.Y = car.Y + PixGame.PixelScale;
			// The trunk shares the car's X, starts one scaled pixel lower, and takes a depth 0.01
			// below the car's.
			trunk.Depth = car.Depth - 0.01f;
			AddObject(trunk);

			// Add tape to trunk
			trunk.AddItem(new Tape(), true);

			// Garage Door
			GarageDoor = new GarageDoor();
			// The door's right edge lands two scaled pixels past StartX, so most of it lies left
			// of the room.
			GarageDoor.X = StartX - GarageDoor.Width + (PixGame.PixelScale * 2);
			GarageDoor.Y = FloorFront - GarageDoor.Height;
			AddObject(GarageDoor);

			// Switch to open garage door
			WallSwitch doorSwitch = new WallSwitch();
			doorSwitch.ActionString = "Use Door Control";
			// The switch only clicks and calls Toggle. Presses while the door is between frames
			// change nothing, because of how Toggle works.
			doorSwitch.SwitchAction = delegate()
			{
				PixGame.Instance.PlaySound("Click");
				GarageDoor.Toggle();
			};

			doorSwitch.X = StartX + (PixGame.PixelScale * 55);
			doorSwitch.Y = FloorBack - (10 * PixGame.PixelScale);
			AddObject(doorSwitch);

			// Shelf of stuff
			Shelves shelves = new Shelves();
			shelves.X = StartX + (PixGame.PixelScale * 65);
			shelves.Y = FloorBack - shelves.Height;
			AddObject(shelves);

			shelves.AddItem(new WireCutters(), true);

			Fridge fridge = new Fridge();
			fridge.X = StartX + (PixGame.PixelScale * 90);
			fridge.Y = FloorBack - fridge.Height;
			AddObject(fridge);

			fridge.AddItem(new IngredientItem("Eggs", 9, 5), true);
		}

		public override bool HasObjectLeft(float y)
		{
			return HasLeftExit;
		}

		public override bool HasLeftExit
		{
			get
			{
				// Both exits read the player's box on each call, so they change as the player
				// moves. The left exit needs the box bottom below FloorBack and the door on its
				// open frame.
				return (AdventureGameState.Instance.Player.BoundingBox.Bottom > FloorBack &&
					GarageDoor.Open);
			}
		}

		public override bool HasRightExit
		{
			get
			{
				return (AdventureGameState.Instance.Player.BoundingBox.Bottom > FloorBack);
			}
		}
	}
}
