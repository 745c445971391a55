/*
 * The dining room in HouseFront, two room widths right. It holds a grandfather clock exposed as
 * Clock, a dining table with a poinsettia, four chairs, a wreath, and a cupboard holding a
 * MixingBowl. Most pieces stand on FloorMid by subtracting their height from it. The table's
 * position anchors the poinsettia and every chair, so the table must be placed before them.
 */
using PixelEngine;
using AdventureLib;

namespace AloneXmas
{
	public class DiningRoom : InsideRoom
	{
		public GrandfatherClock Clock { get; private set; }

		public DiningRoom()
			: base("HouseFront", RoomWidth * 2, 0.0f, "DiningRoom")
		{
			// Grandfather clock
			Clock = new GrandfatherClock();
			// The clock is created and placed before the table, at 10 scaled pixels in.
			Clock.X = StartX + (PixGame.PixelScale * 10);
			Clock.Y = FloorMid - Clock.Height;
			AddObject(Clock);

			// Dining Table
			DiningTable table = new DiningTable();
			table.X = StartX + (PixGame.PixelScale * 35);
			table.Y = FloorMid - table.Height;
			AddObject(table);

			// Poinsettia
			InteractableEntity poinsettia = new InteractableEntity();
			poinsettia.InitializeFromSimpleImage("Poinsettia");
			poinsettia.Name = "Poinsettia";
			poinsettia.LookAtString = "Mom always gets\na Poinsettia at Xmas.";
			poinsettia.X = table.X + (PixGame.PixelScale * 3);
			// The poinsettia's bottom ends one scaled pixel below the table's top edge, three
			// scaled pixels from the table's left.
			poinsettia.Y = table.Y - poinsettia.Height + PixGame.PixelScale;
			// The poinsettia's depth is offset from its own default, not from the table's.
			poinsettia.Depth += 0.01f;
			AddObject(poinsettia);

			// table chairs
			SimpleObject chair = new SimpleObject("ChairLeft");
			// All four chairs share the table's depth plus 0.01, so they sort the same way against
			// it.
			chair.Depth = table.Depth + 0.01f;
			chair.X = table.X - (PixGame.PixelScale * 2);
			chair.Y = FloorMid - chair.Height;
			AddObject(chair);

			chair = new SimpleObject("ChairRight");
			chair.Depth = table.Depth + 0.01f;
			// The right chair ends four scaled pixels inside the table's right edge. The left
			// chair starts two scaled pixels before the table. The two centre chairs sit 10 and 20
			// scaled pixels in.
			chair.X = (table.X + table.Width) - (PixGame.PixelScale * 4);
			chair.Y = FloorMid - chair.Height;
			AddObject(chair);

			chair = new SimpleObject("ChairCenter");
			chair.Depth = table.Depth + 0.01f;
			chair.X = table.X + (PixGame.PixelScale * 10);
			chair.Y = FloorMid - chair.Height;
			AddObject(chair);

			chair = new SimpleObject("ChairCenter");
			chair.Depth = table.Depth + 0.01f;
			chair.X = table.X + (PixGame.PixelScale * 20);
			chair.Y = FloorMid - chair.Height;
			AddObject(chair);

			// Wreath at end of room
			SimpleObject wreath = new SimpleObject("Wreath");
			wreath.X = StartX + (PixGame.PixelScale * 48);
			// The wreath hangs 30 scaled pixels above the back floor line, rather than resting on
			// a floor.
			wreath.Y = FloorBack - (30 * PixGame.PixelScale);
			AddObject(wreath);

			// Cupboard sitting at end of room
			Cupboard cupboard = new Cupboard();
			cupboard.X = StartX + (PixGame.PixelScale * 85);
			cupboard.Y = FloorMid - cupboard.Height;
			AddObject(cupboard);

			// The MixingBowl goes in after the cupboard has been added to the room.
			cupboard.AddItem(new MixingBowl(), true);
		}
	}
}
