/*
 * The kitchen, one room width right in HouseFront. A table holds butter. A shelf carries jars of
 * rice, flour and sugar. A recipe names the cookie ingredients. Along the back wall, the fridge
 * (holding Milk), oven and sink are chained leftward from the room's end. Sink is exposed
 * publicly. On Start, Brother is activated when the base's firstStart flag is set.
 */
using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
	public class Kitchen : InsideRoom
	{
		public Door StairsUp { get; private set; }
		public Sink Sink { get; private set; }

		/// <summary>
		/// Kept as a field, unlike the other furniture locals.
		/// </summary>
		private Table table;

		public Kitchen()
			: base("HouseFront", RoomWidth, 0.0f, "Kitchen")
		{
			IngredientItem butter = new IngredientItem("Butter", 8, 4);
			butter.IsNamePlural = true;
			// Butter is marked plural and not divisible before it goes onto the table.
			butter.IsDivisible = false;

			table = new Table();
			table.X = StartX + (PixGame.PixelScale * 24);
			table.Y = FloorMid - table.Height;
			AddObject(table);

			table.AddItem(butter, true);

			// Shelf
			SimpleObject shelf = new SimpleObject("KitchenShelf");
			shelf.X = StartX + (PixGame.PixelScale * 50);
			// The shelf is placed from StartY, not from a floor, so it hangs on the wall.
			shelf.Y = StartY + (PixGame.PixelScale * 20);
			AddObject(shelf);

			// Jar of rice
			JarRice jarRice = new JarRice();
			jarRice.X = shelf.X + (PixGame.PixelScale * 3);
			// Each jar's bottom sinks one scaled pixel into the shelf top.
			jarRice.Y = shelf.Y - jarRice.Height + PixGame.PixelScale;
			AddObject(jarRice);

			// Jar of flour
			JarFlour jarFlour = new JarFlour();
			// Each jar starts five scaled pixels after the previous jar's right edge, so the jars
			// must be placed in this order.
			jarFlour.X = jarRice.BoundingBox.Right + (PixGame.PixelScale * 5);
			jarFlour.Y = shelf.Y - jarFlour.Height + PixGame.PixelScale;
			AddObject(jarFlour);

			// Jar of sugar
			JarSugar jarSugar = new JarSugar();
			jarSugar.X = jarFlour.BoundingBox.Right + (PixGame.PixelScale * 5);
			jarSugar.Y = shelf.Y - jarSugar.Height + PixGame.PixelScale;
			AddObject(jarSugar);

			// Recipe
			InteractableEntity recipe = new InteractableEntity();
			recipe.Image = PixGame.Instance.GetImage("Recipe");
			recipe.Name = "Cookie Recipe";
			recipe.LookAtString = "Mom's Cookie Recipe:\nFlour, Sugar, Butter, Eggs.";
			recipe.X = StartX + (PixGame.PixelScale * 60);
			recipe.Y = StartY + (PixGame.PixelScale * 28);
			AddObject(recipe);

			Fridge fridge = new Fridge();
			// The fridge ends eight scaled pixels before EndX. The oven and sink are then each
			// placed one scaled pixel left of the previous piece, so widths cascade: a wider
			// fridge shifts all three.
			fridge.X = EndX - fridge.Width - (PixGame.PixelScale * 8);
			fridge.Y = FloorBack - fridge.Height;
			fridge.AddItem(new Milk(), true);
			AddObject(fridge);

			// Oven
			Oven oven = new Oven();
			oven.X = fridge.X - oven.Width - PixGame.PixelScale;
			oven.Y = FloorBack - oven.Height;
			AddObject(oven);

			// Sink
			Sink = new Sink();
			Sink.X = oven.X - Sink.Width - PixGame.PixelScale;
			Sink.Y = FloorBack - Sink.Height;
			AddObject(Sink);
		}

		public override void Start()
		{
			base.Start();

			// Start runs on every entry; only the base's firstStart flag gates the activation.
			if (firstStart)
				Brother.Instance.Activate();
		}
	}
}
