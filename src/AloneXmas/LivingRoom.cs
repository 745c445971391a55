/*
 * The living room at the HouseFront origin. It has a window, a Christmas tree holding a BadBulb
 * and linked to a wall socket, an end table, a chair, a family painting, and stockings hung
 * beneath it. The tree, stockings and end table are exposed. AddKittens later places three
 * animated kittens around the end table.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class LivingRoom : InsideRoom
	{
		public XmasTree XmasTree { get; private set; }
		public Stockings Stockings { get; private set; }
		public EndTable EndTable { get; private set; }

		public LivingRoom()
			: base("HouseFront", 0.0f, 0.0f, "LivingRoom")
		{
			InsideWindow window = new InsideWindow();
			window.X = StartX + (PixGame.PixelScale * 15);
			window.Y = StartY + (PixGame.PixelScale * 22);
			AddObject(window);

			XmasTree = new XmasTree();
			XmasTree.X = StartX + (PixGame.PixelScale * 35);
			XmasTree.Y = FloorMid - XmasTree.Height;
			AddObject(XmasTree);

			XmasTree.AddItem(new BadBulb(), true);

			WallSocket wallSocket = new WallSocket();
			// The socket's right edge reaches five scaled pixels into the tree's left side.
			wallSocket.X = XmasTree.X - wallSocket.Width + (PixGame.PixelScale * 5);
			wallSocket.Y = FloorMid - wallSocket.Height;
			AddObject(wallSocket);
			// The tree keeps a direct reference to its socket.
			XmasTree.WallSocket = wallSocket;

			EndTable = new EndTable();
			EndTable.X = StartX + (PixGame.PixelScale * 67);
			EndTable.Y = FloorMid - EndTable.Height;
			AddObject(EndTable);

			SimpleObject layZBoy = new SimpleObject("LayZBoy");
			layZBoy.X = StartX + (PixGame.PixelScale * 82);
			layZBoy.Y = FloorMid - layZBoy.Height;
			AddObject(layZBoy);

			SimpleObject tablePainting = new SimpleObject("PaintingFamily");
			tablePainting.X = StartX + (PixGame.PixelScale * 50);
			tablePainting.Y = FloorBack - (30 * PixGame.PixelScale);
			AddObject(tablePainting);

			Stockings = new Stockings();
			Stockings.X = StartX + (PixGame.PixelScale * 51);
			// The stockings hang three scaled pixels above the painting's bottom edge, and their
			// depth sits 0.01 below the painting's. So the painting must be placed first.
			Stockings.Y = tablePainting.BoundingBox.Bottom - (PixGame.PixelScale * 3);
			Stockings.Depth = tablePainting.Depth - 0.01f;
			AddObject(Stockings);
		}

		public override void Start()
		{
			base.Start();
		}

		public override void Stop()
		{
			base.Stop();
		}

		/// <summary>
		/// Each call adds three new kittens, so calling it twice adds six. All positions come from
		/// EndTable, which must already be placed.
		/// </summary>
		public void AddKittens()
		{
			Kitten top = new Kitten();
			// The top kitten's right edge reaches five scaled pixels past the table's left edge.
			top.X = EndTable.X - top.Width + (PixGame.PixelScale * 5);
			top.Activate();
			top.Animation.PlaySequence("DanceRight");
			// Each dancer starts on a random frame of its sequence.
			top.Animation.RandomizeFrame();
			AddObject(top, FloorMid);
			// The floor passed to AddObject is also stored as FloorLevel.
			top.FloorLevel = FloorMid;

			Kitten bottom = new Kitten();
			bottom.X = EndTable.BoundingBox.Right - (PixGame.PixelScale * 3);
			bottom.Activate();
			bottom.Animation.PlaySequence("DanceLeft");
			bottom.Animation.RandomizeFrame();
			// The second dancer stands four scaled pixels above FloorMid, at the table's right
			// edge.
			AddObject(bottom, FloorMid - (4 * PixGame.PixelScale));
			bottom.FloorLevel = FloorMid - (4 * PixGame.PixelScale);

			Kitten right = new Kitten();
			right.X = EndTable.X + (PixGame.PixelScale * 3);
			right.Activate();
			right.Animation.PlaySequence("StandRight");
			// The third kitten stands one scaled pixel into the table top.
			AddObject(right, EndTable.Y + PixGame.PixelScale);
			right.FloorLevel = EndTable.Y + PixGame.PixelScale;
		}
	}
}
