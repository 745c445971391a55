/*
 * Builds the interactive household objects for the Christmas adventure: appliances, furniture
 * containers, ingredient jars, beds, the Christmas tree and its wall socket. Most types set up a
 * sprite-sheet animation in the constructor and keep their state in timers, flags or the current
 * animation sequence. The state in one object gates actions on another. The bed reads the furnace,
 * sink, tree, brother, Santa and Peabody before the game can end. The tree reads the socket's
 * current sequence, and the oven, end table and tree hand work to the brother's find-object
 * behaviour or to the player's speech.
 */
using System;
using System.Linq;
using System.Text;
using AdventureLib;
using PixelEngine;
using Microsoft.Xna.Framework;

namespace AloneXmas
{
	public class Oven : OpenableContainer
	{
		/// <summary>
		/// Seconds left on the bake; positive means cooking is in progress, which blocks
		/// interaction and drives the countdown in Update.
		/// </summary>
		private float operateSeconds;

		public override string ActionString
		{
			get
			{
				// An open oven holding dough offers baking instead of the container's default
				// action.
				if (Open && Item is CookieDough)
				{
					return "Bake Cookies";
				}
				return base.ActionString;
			}
		}

		/// <summary>
		/// Set once the cookies come out of the timer, so reopening the oven no longer gives the
		/// cookie-sheet hint.
		/// </summary>
		bool baked;

		public Oven()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Stove"),
				13 * PixGame.PixelScale, 13 * PixGame.PixelScale);
			Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
			Animation.AddSequence("Open", new int[] { 1 }, 0, false);
			Animation.AddSequence("Cooking", new int[] { 2 }, 0, false);
			ItemXOffset = PixGame.PixelScale * 3;
			ItemYOffset = PixGame.PixelScale * 11;
			Name = "Oven";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// Resumes the cooking frame when the oven re-enters the game mid-bake, because the
			// constructor's sequences do not record which one was playing.
			if (operateSeconds > 0)
			{
				Animation.PlaySequence("Cooking");
			}
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (!Open)
			{
				return null;
			}
			return "Put " + item.ShortName + " on Cookie Sheet";
		}


		public override bool AddItem(InventoryItem item, bool force)
		{
			// Forced adds skip every check below; Update relies on this to insert the finished
			// Cookies.
			if (force)
			{
				return base.AddItem(item, force);
			}
			if (!(item is MixingBowl))
			{
				AdventureGameState.Instance.Player.SayText("Why would I want\nto bake that?", 2);
				return false;
			}
			// A bowl is accepted only once every ingredient is in; otherwise the player comments
			// and nothing is stored.
			if (!(item as MixingBowl).HaveAllIngredients)
			{
				AdventureGameState.Instance.Player.SayText("I don't think\nthe cookie dough\nis ready.", 2f);
				return false;
			}
			// Use as cookie dough for rendering in the oven
			item = new CookieDough();
			// The held bowl is swapped for a new dough object first, so the dough, not the bowl,
			// is what the base add stores and draws on the sheet.
			AdventureGameState.Instance.Player.Item = item;
			return base.AddItem(item, force);
		}


		public override bool RemoveItem(InventoryItem item, bool force)
		{
			// Anything other than Cookies is refused, even with force, so the dough cannot be
			// taken back out before it bakes.
			if (!(item is Cookies))
			{
				AdventureGameState.Instance.Player.SayText("The cookies aren't\nbaked yet!", 2f);
				return false;
			}
			return base.RemoveItem(item, force);
		}

		public override bool OpenContainer(RoomObject entity)
		{
			if (!(entity is AdventurePlayer))
			{
				return false;
			}
			// The base result is ignored and true returned for the player; only the player can
			// open the oven at all.
			base.OpenContainer(entity);
			if (!baked)
			{
				AdventureGameState.Instance.Player.SayText("There is a cookie\nsheet ready to\nbe used.", 2);
			}
			return true;
		}

		public override bool Interact(RoomObject entity)
		{
			// A running oven rejects every interaction; only the player hears why.
			if (operateSeconds > 0)
			{
				if (entity is AlonePlayer)
				{
					AdventureGameState.Instance.Player.SayText("The cookies aren't\nready yet!", 2);
				}
				return false;
			}
			else if (Item is CookieDough)
			{
				if (entity is AlonePlayer)
				{
					CloseContainer(entity);
					PixGame.Instance.PlaySound("Click");
					Animation.PlaySequence("Cooking");
					operateSeconds = 10;
				}
				return true;
			}
			return base.Interact(entity);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (operateSeconds > 0)
			{
				// Counts down by frame time; the bake finishes on the first frame the total
				// reaches zero or below, e.g. 10 seconds at 0.016 per frame ends after about 625
				// frames.
				operateSeconds -= secondsElapsed;
				if (operateSeconds <= 0)
				{
					Animation.PlaySequence("Closed");
					PixGame.Instance.PlaySound("TimerRingHigh", Volume);
					// The dough slot is cleared before the forced add so the container can take
					// the Cookies in its place.
					Item = null;
					AddItem(new Cookies(), true);
					baked = true;
				}
			}
		}
	}

	public class WashingMachine : OpenableContainer
	{
		/// <summary>
		/// Positive while a wash is running; while it is, Interact is blocked and Update counts
		/// down.
		/// </summary>
		private float operateSeconds;
		/// <summary>
		/// Looping machine sound; Update dereferences it without a check, so it must be set
		/// whenever operateSeconds is positive.
		/// </summary>
		private PixSoundInstance operateSound;

		public WashingMachine()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("WashingMachine"),
				15 * PixGame.PixelScale, 15 * PixGame.PixelScale);
			Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
			Animation.AddSequence("Washing", new int[] { 0, 1 }, 1.2f, true);
			Animation.AddSequence("Open", new int[] { 2 }, 0, false);
			Animation.AddSequence("OpenWithDetergent", new int[] { 3 }, 0, false);
			ItemXOffset = PixGame.PixelScale * 4;
			ItemYOffset = PixGame.PixelScale * 11;
			Name = "Washing Machine";
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			// Stops the running sound so it does not keep playing after the machine leaves the
			// game.
			if (operateSound != null)
			{
				operateSound.Stop();
				operateSound = null;
			}
		}

		public override bool Interact(RoomObject entity)
		{
			if (operateSeconds > 0)
			{
				if (entity is AlonePlayer)
				{
					AdventureGameState.Instance.Player.SayText("Not while it is running!", 2f);
				}
				return false;
			}
			return base.Interact(entity);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (operateSeconds > 0)
			{
				// Volume is reapplied every frame so the sound follows the object's current
				// Volume.
				operateSound.SetVolume(Volume);
				operateSeconds -= secondsElapsed;
				if (operateSeconds <= 0)
				{
					Animation.PlaySequence("Closed");
					operateSound.Stop();
					operateSound = null;
					PixGame.Instance.PlaySound("TimerRing", Volume);
					// After a wash the open state uses the plain "Open" frame for later openings.
					OpenAnimationSequence = "Open";
				}
			}
		}
	}

	public class ClothesDryer : OpenableContainer
	{
		/// <summary>
		/// Positive while a dry cycle runs; same countdown and blocking rules as the washing
		/// machine.
		/// </summary>
		private float operateSeconds;
		/// <summary>
		/// Must be non-null while operateSeconds is positive, as Update uses it unchecked.
		/// </summary>
		private PixSoundInstance operateSound;

		public ClothesDryer()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("ClothesDryer"),
				13 * PixGame.PixelScale, 15 * PixGame.PixelScale);
			Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
			Animation.AddSequence("Open", new int[] { 1 }, 0, false);
			ItemXOffset = PixGame.PixelScale * 3;
			ItemYOffset = PixGame.PixelScale * 12;
			Name = "Clothes Dryer";
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			if (operateSound != null)
			{
				operateSound.Stop();
				operateSound = null;
			}
		}

		public override bool Interact(RoomObject entity)
		{
			if (operateSeconds > 0)
			{
				if (entity is AlonePlayer)
				{
					AdventureGameState.Instance.Player.SayText("Not while it is running!", 2f);
				}
				return false;
			}
			return base.Interact(entity);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (operateSeconds > 0)
			{
				// Sound volume tracks the object's Volume each frame until the cycle ends.
				operateSound.SetVolume(Volume);
				operateSeconds -= secondsElapsed;
				if (operateSeconds <= 0)
				{
					Animation.PlaySequence("Closed");
					operateSound.Stop();
					operateSound = null;
					PixGame.Instance.PlaySound("TimerRingHigh", Volume);
				}
			}
		}
	}

	/// <summary>
	/// Holds the furnace state that the bed checks before the player may sleep.
	/// </summary>
	public class Furnace : RoomObject
	{
		/// <summary>
		/// Set by the constructor, so the most recently created furnace is the one the bed reads.
		/// </summary>
		public static Furnace Instance { get; set; }
		/// <summary>
		/// Only stored here; the bed requires it true before the game can end.
		/// </summary>
		public bool Running { get; set; }

		public Furnace()
			: base()
		{
			Instance = this;
			InitializeFromSimpleImage("Furnace");
			Depth = 0.15f;
			CollisionPriority = 0.75f;
		}
	}

	public class Sink : InteractableEntity
	{
		/// <summary>
		/// Water state; the bed refuses to end the game while it is true.
		/// </summary>
		public bool On { get; private set; }
		public override string ActionString
		{
			get
			{
				if (!On)
				{
					return "Turn Water on";
				}
				return "Turn Water off";
			}
		}
		/// <summary>
		/// Looping faucet sound, present only while the water is on and the sink is in the game.
		/// </summary>
		PixSoundInstance faucetSound;

		public Sink()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Sink"),
				13 * PixGame.PixelScale,
				11 * PixGame.PixelScale);
			Animation.AddSequence("Off", new int[] { 0 }, 0, false);
			Animation.AddSequence("On", new int[] { 1 }, 0, false);
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence(On ? "On" : "Off");
			// Restarts the loop when re-added with water on; it begins silent and Update sets the
			// real volume on the next frame.
			if (On)
			{
				faucetSound = PixGame.Instance.StartSound("Faucet", true);
				faucetSound.SetVolume(0);
			}
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			if (faucetSound != null)
			{
				faucetSound.Stop();
				faucetSound = null;
			}
		}

		public override bool Interact(RoomObject entity)
		{
			// Toggling stops or starts the loop to match, then flips On after the click sound.
			if (On)
			{
				Animation.PlaySequence("Off");
				if (faucetSound != null)
				{
					faucetSound.Stop();
					faucetSound = null;
				}
			}
			else
			{
				Animation.PlaySequence("On");
				faucetSound = PixGame.Instance.StartSound("Faucet", true);
				faucetSound.SetVolume(Volume);
			}
			PixGame.Instance.PlaySound("Click");
			On = !On;
			return true;
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (faucetSound != null)
			{
				faucetSound.SetVolume(Volume);
			}
		}
	}

	/// <summary>
	/// Always-open surface container; it only sets its sprite and where a placed item is drawn.
	/// </summary>
	public class Table : ItemContainer
	{
		public Table()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Table"),
				26 * PixGame.PixelScale, 7 * PixGame.PixelScale);
			Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
			Open = true;
			ItemXOffset = PixGame.PixelScale * 12;
			ItemYOffset = PixGame.PixelScale;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on table";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Stand");
		}
	}

	/// <summary>
	/// Always-open dining table container with a wider sprite and items drawn further right.
	/// </summary>
	public class DiningTable : ItemContainer
	{
		public DiningTable()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("DiningTable"),
				36 * PixGame.PixelScale, 8 * PixGame.PixelScale);
			Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
			Open = true;
			ItemXOffset = PixGame.PixelScale * 25;
			ItemYOffset = PixGame.PixelScale;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on table";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Stand");
		}
	}

	/// <summary>
	/// Accepts only milk and cookies, counts them, and sends the brother over once two have been
	/// left.
	/// </summary>
	public class EndTable : ItemContainer
	{
		/// <summary>
		/// True when two items have been accepted; the count tracks accepted adds, not distinct
		/// kinds.
		/// </summary>
		public bool ReadyForSanta { get { return numItems == 2; } }
		public override string LookAtString
		{
			get
			{
				if (!ReadyForSanta)
				{
					return "This is where we\nusually leave milk\nand cookies for Santa.";
				}
				return "All set for Santa.";
			}
		}

		/// <summary>
		/// Number of items accepted by AddItem; it is never decremented, since RemoveItem always
		/// refuses.
		/// </summary>
		int numItems;

		public EndTable()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("EndTable"),
				15 * PixGame.PixelScale, 7 * PixGame.PixelScale);
			Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
			Open = true;
			ItemYOffset = PixGame.PixelScale;
			Name = "End Table";
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Leave " + item.Name + " for Santa";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Stand");
		}

		public override bool AddItem(InventoryItem item, bool force)
		{
			// Anything but Cookies or Milk is refused before the count changes.
			if (!(item is Cookies) && !(item is Milk))
			{
				AdventureGameState.Instance.Player.SayText("I don't think Santa\nwould want that!", 2f);
				return false;
			}
			numItems++;
			if (item is Cookies)
			{
				// The offset is set before the base add so cookies draw at the left and milk
				// further right; the count picks the line, e.g. milk first gives "Milk for
				// Santa!", then cookies at count 2 give "Can't have milk without cookies!".
				ItemXOffset = PixGame.PixelScale;
				if (numItems == 2)
				{
					AdventureGameState.Instance.Player.SayText("Can't have milk without cookies!");
				}
				else
				{
					AdventureGameState.Instance.Player.SayText("Cookies for Santa!");
				}
			}
			else
			{
				ItemXOffset = PixGame.PixelScale * 9;
				if (numItems == 2)
				{
					AdventureGameState.Instance.Player.SayText("Can't have cookies without milk!");
				}
				else
				{
					AdventureGameState.Instance.Player.SayText("Milk for Santa!");
				}
			}
			base.AddItem(item, force);
			// Clearing Item right after the add frees the slot so the second treat can be added,
			// and turning off collision keeps the placed item from being picked up again.
			Item = null;
			item.CollisionEnabled = false;
			// On the second item the achievement is awarded when an achievement interface exists,
			// and the brother walks to the table, comments and resumes wandering.
			if (ReadyForSanta)
			{
				if (AppStore.AchievementInterface != null)
				{
					AppStore.AchievementInterface.AwardAchievement("MilkAndCookies");
				}
				FindObjectBehavior behavior = Brother.Instance.GetBehavior("FindObject") as FindObjectBehavior;
				behavior.StartFindObject(this, delegate
				{
					Brother.Instance.SayText("Now Santa will be happy!", 2f);
					Brother.Instance.StartWander();
				}, false, true);
			}
			return true;
		}

		public override bool RemoveItem(InventoryItem item, bool force)
		{
			// Placed items can never be taken back.
			return false;
		}
	}

	/// <summary>
	/// Always-open chair container with items drawn on the seat.
	/// </summary>
	public class Chair : ItemContainer
	{
		public Chair()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Chair"),
				8 * PixGame.PixelScale,
				12 * PixGame.PixelScale);
			Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
			Open = true;
			ItemXOffset = PixGame.PixelScale;
			ItemYOffset = PixGame.PixelScale * 7;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on chair";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Stand");
		}
	}

	/// <summary>
	/// Look-only decoration with fixed name and description.
	/// </summary>
	public class GrandfatherClock : InteractableEntity
	{
		public GrandfatherClock()
		{
			Image = PixGame.Instance.GetImage("GrandfatherClock");
			Name = "Grandfather Clock";
			LookAtString = "Broken, thank god.\nThe ticking drives\nme nuts.";
		}
	}

	/// <summary>
	/// Ingredient source: the constructor argument picks both the image ("Jar" plus the name) and
	/// the ingredient added to a mixing bowl.
	/// </summary>
	public class Jar : InteractableEntity
	{
		string ingredient;

		public Jar(string ingredient)
		{
			this.ingredient = ingredient;
			Image = PixGame.Instance.GetImage("Jar" + ingredient);
			// Depth is nudged by 0.01 from its default for draw ordering.
			Depth += 0.01f;
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			// Only a mixing bowl can be used on a jar; ItemInteract repeats the type check and
			// returns false for anything else.
			return item is MixingBowl;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (item is MixingBowl)
			{
				return "Add " + ingredient + " to Bowl";
			}
			return null;
		}

		public override bool ItemInteract(InventoryItem item)
		{
			if (item is MixingBowl)
			{
				(item as MixingBowl).AddIngredient(ingredient);
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// The three subclasses only fix the ingredient name, so scene data can create them without
	/// arguments.
	/// </summary>
	public class JarRice : Jar
	{
		public JarRice()
			: base("Rice")
		{
		}
	}

	public class JarFlour : Jar
	{
		public JarFlour()
			: base("Flour")
		{
		}
	}

	public class JarSugar : Jar
	{
		public JarSugar()
			: base("Sugar")
		{
		}
	}

	/// <summary>
	/// Always-open cupboard container with items drawn on the shelf area.
	/// </summary>
	public class Cupboard : ItemContainer
	{
		public Cupboard()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Cupboard"),
				13 * PixGame.PixelScale, 18 * PixGame.PixelScale);
			Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
			Open = true;
			ItemXOffset = PixGame.PixelScale * 2;
			ItemYOffset = PixGame.PixelScale * 12;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " in cupboard";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Stand");
		}
	}

	/// <summary>
	/// Always-open shelving container.
	/// </summary>
	public class Shelves : ItemContainer
	{
		public Shelves()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Shelves"),
				20 * PixGame.PixelScale, 18 * PixGame.PixelScale);
			Animation.AddSequence("Stand", new int[] { 0 }, 0, false);
			Open = true;
			ItemXOffset = PixGame.PixelScale * 5;
			ItemYOffset = PixGame.PixelScale * 12;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " on Shelf";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Stand");
		}
	}

	/// <summary>
	/// Ends the game once every household task is done, checking them in a fixed order and stopping
	/// at the first unmet one.
	/// </summary>
	public class Bed : InteractableEntity
	{
		public Bed()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Bed"), PixGame.PixelScale * 22, PixGame.PixelScale * 14);
			Animation.AddSequence("Default", new int[] { 0 }, 0, false);
			Animation.AddSequence("GirlSleep", new int[] { 1, 2 }, 0.6f, false);
			ActionString = "Go to Bed";
		}

		public override bool Interact(RoomObject entity)
		{
			if (!(entity is AlonePlayer))
			{
				return false;
			}
			// Checks run in order: Santa collapsed, tree lights ready, furnace running, brother
			// ready, sink off, Peabody gone; each failure gives one line and returns false.
			if (!Santa.Instance.Collapsed)
			{
				AdventureGameState.Instance.Player.SayText("That stupid noisy\nSanta will drive\nme crazy!", 2f);
				return false;
			}
			else if (!(AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).XmasTree.Ready)
			{
				AdventureGameState.Instance.Player.SayText("I need the tree lights\nworking for Xmas!", 2f);
				return false;
			}
			else if (!Furnace.Instance.Running)
			{
				AdventureGameState.Instance.Player.SayText("Brr...\nIt is too cold to sleep!", 2f);
				return false;
			}
			Brother brother = Brother.Instance;
			if (!brother.ReadyForBed)
			{
				AdventureGameState.Instance.Player.SayText("I need to get my\nlittle brother to\nbed first.", 2f);
				// A brother in another room is moved into the Hallway, 100 pixel-scale units past
				// its start and standing on the floor, before he is sent to follow the player.
				if (brother.Room != Room)
				{
					brother.Room = AdventureGameState.Instance.GetRoom("Hallway");
					brother.X = brother.Room.StartX + PixGame.PixelScale * 100;
					brother.Y = brother.Room.FloorMid - brother.Height;
				}
				(Brother.Instance.GetBehavior("FindObject") as FindObjectBehavior).StartFindObject(AdventureGameState.Instance.Player, null, false, true);
				return false;
			}
			if ((AdventureGameState.Instance.GetRoom("Kitchen") as Kitchen).Sink.On)
			{
				AdventureGameState.Instance.Player.SayText("Oops - I left the\nsink running!", 2);
				return false;
			}
			if (!Peabody.Instance.RunOff)
			{
				// The first attempt freezes the player and, after the line finishes, adds the
				// neighbour and dog to the front yard and unfreezes; Activated makes later
				// attempts only complain.
				if (!Peabody.Instance.Activated)
				{
					AdventureGameState.Instance.Player.Freeze();
					AdventureGameState.Instance.Player.SayText("Finally!\nI can sleep...", 2f, delegate
					{
						AdventureGameState.Instance.GetRoom("FrontYard").AddObject((AdventureGameState.Instance.GetRoom("FrontYard") as FrontYard).Neighbor);
						AdventureGameState.Instance.GetRoom("FrontYard").AddObject((AdventureGameState.Instance.GetRoom("FrontYard") as FrontYard).Dog);
						AdventureGameState.Instance.Player.SayText("Wait!\nWhat's that sound?", 2f);
						AdventureGameState.Instance.Player.Unfreeze();
					});
					AdventureGameState.Instance.GetRoom("FrontYard").PlayerSayText = "Mr. Peabody...\nSinging...\nWow...";
					Peabody.Instance.Activated = true;
				}
				else
				{
					AdventureGameState.Instance.Player.SayText("Not with that\nhorrible Xmas\ncaroling going on!", 2f);
				}
				return false;
			}
			// The achievement ID depends on the store type; nothing is awarded without an
			// achievement interface.
			if (AppStore.AchievementInterface != null)
			{
				if (AppStore.StoreType == EAppStore.Vita)
				{
					AppStore.AchievementInterface.AwardAchievement("1");
				}
				else
				{
					AppStore.AchievementInterface.AwardAchievement("GoToBedXmas");
				}
			}
			Animation.PlaySequence("GirlSleep");
			InGame.Instance.EndGame();
			return true;
		}
	}

	/// <summary>
	/// Bed sprite with an empty frame and a two-frame in-bed sequence; no interaction of its own.
	/// </summary>
	public class BrotherBed : InteractableEntity
	{
		public BrotherBed()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("BrotherBed"), PixGame.PixelScale * 19, PixGame.PixelScale * 13);
			Animation.AddSequence("Default", new int[] { 0 }, 0, false);
			Animation.AddSequence("BrotherInBed", new int[] { 1, 2 }, 0.2f, false);
		}
	}

	/// <summary>
	/// Non-interactive parents' bed with empty and occupied frames.
	/// </summary>
	public class BedParents : RoomObject
	{
		public BedParents()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("BedParents"), PixGame.PixelScale * 22, PixGame.PixelScale * 14);
			Animation.AddSequence("Default", new int[] { 0 }, 0, false);
			Animation.AddSequence("MomInBed", new int[] { 1 }, 0, false);
		}
	}

	/// <summary>
	/// Look-only decoration.
	/// </summary>
	public class KittyBed : InteractableEntity
	{
		public KittyBed()
		{
			Image = PixGame.Instance.GetImage("KittyBed");
			LookAtString = "Whew! At least the\nkittens are asleep!";
			Name = "Kitty Bed";
		}
	}

	/// <summary>
	/// Two-frame trapdoor that always shows closed when it enters the game.
	/// </summary>
	public class Trapdoor : RoomObject
	{
		public Trapdoor()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("Trapdoor"),
				PixGame.PixelScale * 14, PixGame.PixelScale * 13);
			Animation.AddSequence("Closed", new int[] { 0 }, 0, false);
			Animation.AddSequence("Open", new int[] { 1 }, 0, false);
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			Animation.PlaySequence("Closed");
		}
	}

	/// <summary>
	/// Faulty bulb that lives inside the tree; taking it out is what lets the tree be repaired.
	/// </summary>
	public class BadBulb : InventoryItem
	{
		public override void AppendTakeActionString(StringBuilder sb)
		{
			sb.Append("Remove ");
			sb.Append(Name);
		}

		/// <summary>
		/// The bulb has no hit area of its own: inside a container it uses the container's box,
		/// otherwise it is empty and cannot be clicked.
		/// </summary>
		public override Rectangle BoundingBox
		{
			get
			{
				if (Container == null)
				{
					return Rectangle.Empty;
				}
				return Container.BoundingBox;
			}
		}

		public BadBulb()
			: base()
		{
			Name = "Bad Bulb";
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
		}

		/// <summary>
		/// Returns null on both paths; on a successful pickup the player also explains what the
		/// bulb was doing.
		/// </summary>
		public override InventoryItem Pickup(PixEntity entity, bool playSound)
		{
			if (base.Pickup(entity, playSound) == null)
			{
				return null;
			}
			AdventureGameState.Instance.Player.SayText("This bad bulb was keeping\nthe lights from working.");
			return null;
		}
	}

	/// <summary>
	/// Christmas lights container: the bad bulb sits in its item slot, and the lights work only
	/// after the bulb is removed, a new light inserted and the socket plugged.
	/// </summary>
	public class XmasTree : ItemContainer
	{
		/// <summary>
		/// Must be assigned before Update, Ready or RemoveItem run, as they read it without a
		/// check.
		/// </summary>
		public WallSocket WallSocket { get; set; }
		public bool Repaired { get; private set; }
		public bool Ready { get { return Repaired && WallSocket.Plugged; } }
		/// <summary>
		/// Created with the tree and placed in the scene beside it when the tree is added.
		/// </summary>
		public XmasPresents XmasPresents { get; private set; }

		public override string LookAtString
		{
			get
			{
				if (Ready)
				{
					return "Twinkle, twinkle!";
				}
				else if (Repaired)
				{
					return "They would look better if\nthey were on.";
				}
				else if (Item != null)
				{
					return "One bad bulb is keeping\nthem from working.";
				}
				return "They need a new bulb.";
			}
		}

		/// <summary>
		/// Seconds until the next spark; starts at zero, so the first spark comes on the first
		/// plugged frame with the bad bulb in.
		/// </summary>
		float zapSeconds;

		public XmasTree()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("XmasTree"), 12 * PixGame.PixelScale, 20 * PixGame.PixelScale);
			Animation.AddSequence("Off", new int[] { 0 }, 0, false);
			Animation.AddSequence("Twinkle", new int[] { 0, 1, 2 }, 1, true);
			Animation.AddSequence("Zap1", new int[] { 1, 0 }, 5, false);
			Animation.AddSequence("Zap2", new int[] { 2, 0 }, 5, false);
			CollisionPriority = 0.75f;
			Name = "Lights";
			XmasPresents = new XmasPresents();
			Open = true;
		}

		public override void AddedToGame()
		{
			base.AddedToGame();
			// Presents sit one pixel-scale left of the tree, bottom-aligned with it, slightly
			// lower in depth, and share its room.
			XmasPresents.X = X - PixGame.PixelScale;
			XmasPresents.Y = BoundingBox.Bottom - XmasPresents.Height;
			XmasPresents.Depth = Depth - 0.01f;
			Scene.AddObject(XmasPresents);
			XmasPresents.Room = Room;
		}

		public override void RemovedFromGame()
		{
			base.RemovedFromGame();
			PixGame.Instance.RemoveObject(XmasPresents);
		}

		public override bool RemoveItem(InventoryItem item, bool force)
		{
			// The bad bulb cannot be removed while plugged in.
			if (WallSocket.Plugged)
			{
				AdventureGameState.Instance.Player.SayText("I don't want to\nelectrocute myself!", 2f);
				return false;
			}
			return base.RemoveItem(item, force);
		}

		public override void Update(float secondsElapsed)
		{
			base.Update(secondsElapsed);
			if (WallSocket.Plugged)
			{
				// Plugged with the bad bulb still in: sparks at random intervals of 0.5 seconds
				// plus twice the random value.
				if (Item != null)
				{
					zapSeconds -= secondsElapsed;
					if (zapSeconds < 0)
					{
						if (PixGame.Random.Next() < 0.5f)
						{
							Animation.PlaySequence("Zap1");
						}
						else
						{
							Animation.PlaySequence("Zap2");
						}
						PixGame.Instance.PlaySound("Spark", Volume);
						zapSeconds = 0.5f + PixGame.Random.Next() * 2.0f;
					}
				}
				else if (Repaired)
				{
					if (Animation.CurrentSequence.Name != "Twinkle")
					{
						if (AppStore.AchievementInterface != null)
						{
							AppStore.AchievementInterface.AwardAchievement("XmasTree");
						}
						Animation.PlaySequence("Twinkle");
					}
				}
			}
			else
			{
				Animation.PlaySequence("Off");
			}
		}

		public override bool CanItemInteract(InventoryItem item)
		{
			if (item is XmasLight || item is BrotherPresent)
			{
				return true;
			}
			return false;
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			if (item is XmasLight)
			{
				return "Insert Xmas Light";
			}
			else if (item is BrotherPresent)
			{
				return "Put Present under Tree";
			}
			return null;
		}

		public override bool ItemInteract(InventoryItem item)
		{
			// A new light needs the tree unplugged and the bad bulb removed; it is taken from the
			// player and only sets Repaired, without being stored.
			if (item is XmasLight)
			{
				if (WallSocket.Plugged)
				{
					AdventureGameState.Instance.Player.SayText("I don't want to\nelectrocute myself!", 2);
					return false;
				}
				else if (Item != null)
				{
					AdventureGameState.Instance.Player.SayText("There's no place\nto put it!", 2);
					return false;
				}
				AdventureGameState.Instance.Player.Item = null;
				Repaired = true;
				AdventureGameState.Instance.Player.SayText("That should fix it!");
				PixGame.Instance.PlaySound("Click", Volume);
				return true;
			}
			else if (item is BrotherPresent)
			{
				if (AppStore.AchievementInterface != null)
				{
					AppStore.AchievementInterface.AwardAchievement("XmasPresent");
				}
				AdventureGameState.Instance.Player.Item = null;
				PixGame.Instance.PlaySound("Click", Volume);
				XmasPresents.Animation.PlaySequence("WithBrother");
				FindObjectBehavior behavior = Brother.Instance.GetBehavior("FindObject") as FindObjectBehavior;

				behavior.StartFindObject(XmasPresents, delegate
				{
					Brother.Instance.SayText("Yay, another Present!", 2f);
					Brother.Instance.StartWander();
				}, false, true);
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Presents pile under the tree; whether the brother's present is there is stored only as the
	/// current animation sequence.
	/// </summary>
	public class XmasPresents : RoomObject
	{
		public bool HasBrother { get { return Animation.CurrentSequence.Name == "WithBrother"; } }

		public XmasPresents()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("XmasPresents"),
				14 * PixGame.PixelScale, 4 * PixGame.PixelScale);
			Animation.AddSequence("WithoutBrother", new int[] { 0 }, 0, false);
			Animation.AddSequence("WithBrother", new int[] { 1 }, 0, false);
		}
	}

	/// <summary>
	/// Plug for the tree; plugged or unplugged is stored only as the current animation sequence,
	/// which XmasTree reads.
	/// </summary>
	public class WallSocket : InteractableEntity
	{
		public override Rectangle BoundingBox
		{
			get
			{
				// Only the left half of the sprite width is clickable, e.g. a 19-unit-wide sprite
				// gives a 9-unit box at the same position and height.
				return new Rectangle(base.BoundingBox.X, base.BoundingBox.Y,
					base.BoundingBox.Width / 2, base.BoundingBox.Height);
			}
		}

		public bool Plugged
		{
			get
			{
				return Animation.CurrentSequence.Name == "Plugged";
			}
		}

		public override string ActionString
		{
			get
			{
				if (!Plugged)
				{
					return "Plug in Xmas Tree";
				}
				return "Unplug Xmas Tree";
			}
		}

		public WallSocket()
			: base()
		{
			Animation = new PixAnimation(PixGame.Instance.GetImage("WallSocket"), 19 * PixGame.PixelScale, 6 * PixGame.PixelScale);
			Animation.AddSequence("Plugged", new int[] { 0 }, 0, false);
			Animation.AddSequence("Unplugged", new int[] { 1 }, 0, false);
			Depth += 0.01f;
		}

		public override bool Interact(RoomObject entity)
		{
			// Each interaction flips between the two sequences, which is all the state change
			// needed.
			if (Plugged)
			{
				Animation.PlaySequence("Unplugged");
			}
			else
			{
				Animation.PlaySequence("Plugged");
			}
			PixGame.Instance.PlaySound("Click", Volume);
			return true;
		}
	}
}
