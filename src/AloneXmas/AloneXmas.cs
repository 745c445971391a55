/*
 * Builds the rooms of the house and yard by placing props, characters and containers relative to
 * each room's StartX, StartY and floor lines, and scripts the intro and ending as timed step lists
 * advanced from Update. Room constructors register entities through AddObject and link dependent
 * ones, such as toolbox to dad, mom to bed and neighbor to dog. Start overrides react to where the
 * player stands or to the brother's state. The intro scrolls the camera down to a resting Y that
 * the ending reuses; the ending then fades, shows the kittens, clears the scene and rolls credits
 * into the game-over call. The rest covers snow that wraps around the camera view, touch and
 * gesture steering for the focused actor, and a stack of UI elements whose top becomes the
 * wrapper's child.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using System;
using System.Collections.Generic;

namespace AloneXmas
{
  /// <summary>
  /// Each kitten is also appended to InGame.Instance.Kittens, so constructing a second Hallway
  /// would append three more.
  /// </summary>
  public class Hallway : InsideRoom
  {
    public Hallway()
      : base("HouseFront", Room.RoomWidth, -Room.RoomHeight, "Hallway")
    {
      var bed = new KittyBed();
      bed.X = this.StartX + PixGame.PixelScale * 80;
      bed.Y = this.FloorMid - bed.Height;

      AddObject(bed);

      // Kittens step right from the bed by two pixel-scale units and 0.01 depth each: with
      // PixelScale 4 and the bed at X 400, depth 0.5, they sit at 408, 416 and 424 with depths
      // 0.51, 0.52 and 0.53.
      var nextX = bed.X + PixGame.PixelScale * 2;
      var nextDepth = bed.Depth + 0.01f;

      for (var i = 0; i < 3; i++)
      {
        var kitten = new Kitten();
        // With collision off and gravity zero, the kittens are left where this loop places them.
        kitten.CollisionEnabled = false;
        kitten.Gravity = 0;
        kitten.X = nextX;
        kitten.Y = this.FloorMid - kitten.Height;
        kitten.Depth = nextDepth;

        AddObject(kitten);

        // Only the last kitten, the rightmost, faces left toward the other two.
        kitten.Animation.PlaySequence(i == 2 ? "StandLeft" : "StandRight");

        InGame.Instance.Kittens.Add(kitten);

        nextX += PixGame.PixelScale * 2;
        nextDepth += 0.01f;
      }
    }

    public override void Start()
    {
      base.Start();
    }

    public override void Stop()
    {
      base.Stop();
    }
  }

  /// <summary>
  /// The roof rooms use the same room-size grid as the others, two room heights up, with the left
  /// roof at 0 and the right one a room width over, matching Bedroom and Hallway one row below.
  /// </summary>
  public class RoofRight : OutsideRoom
  {
    public RoofRight()
      : base("HouseFront", Room.RoomWidth, -Room.RoomHeight * 2, "RoofRight")
    {
    }

  }

  public class RoofLeft : OutsideRoom
  {
    public RoofLeft()
      : base("HouseFront", 0, -Room.RoomHeight * 2, "RoofLeft")
    {
    }

  }

  /// <summary>
  /// Speaks two lines once, the first time Start finds the player already standing on its floor.
  /// </summary>
  public class Bedroom : InsideRoom
  {
    /// <summary>
    /// Set once the speech has been queued so later visits skip it; nothing here resets it.
    /// </summary>
    private bool saidText;

    public Bedroom()
      : base("HouseFront", 0, -Room.RoomHeight, "Bedroom")
    {
      var bed = new Bed();
      bed.X = this.StartX + PixGame.PixelScale * 10;
      bed.Y = this.FloorMid - bed.Height;

      AddObject(bed);

      var painting = new SimpleObject("PaintingGirlBedroom");
      painting.X = this.StartX + PixGame.PixelScale * 45;
      painting.Y = this.FloorBack - PixGame.PixelScale * 20;

      AddObject(painting);

      var dresser = new InteractableEntity();
      dresser.InitializeFromSimpleImage("Dresser");
      dresser.Name = "Mirror";
      dresser.LookAtString = "Looking good!";
      dresser.X = this.StartX + PixGame.PixelScale * 75;
      dresser.Y = this.FloorBack - dresser.Height;

      AddObject(dresser);
    }

    public override void Start()
    {
      base.Start();

      if (AdventureGameState.Instance.Player.Room == this)
      {
        // A bounding-box bottom still above the FloorBack line means the player has not reached
        // the floor, so only firstStart is set and the speech waits for a later Start.
        if (AdventureGameState.Instance.Player.BoundingBox.Bottom < this.FloorBack)
        {
          // Player just arriving

          this.firstStart = true;
        }
        else
        {
          // Player standing in bedroom
          if (!saidText)
          {
            // The second SayText is chained in the first's completion callback and Unfreeze in the
            // second's, so the player stays frozen until both 4-second lines have finished.
            AdventureGameState.Instance.Player.Freeze();

            AdventureGameState.Instance.Player.SayText(
              "I just want to go to bed\nand wake up Xmas morning.", 4.0f, () =>
              {
                AdventureGameState.Instance.Player.SayText(
                  "But I have to get the house\nready for Xmas first.", 4.0f, () =>
                  {
                    AdventureGameState.Instance.Player.Unfreeze();
                  });
              });

            // Set at once, not in a callback, so a Start that runs while the lines are still
            // showing does not queue them again.
            this.saidText = true;
          }

        }
      }

    }

    public override void Stop()
    {
      base.Stop();
    }
  }

  /// <summary>
  /// Shares the 10000 offset and "HouseBack" key with WallOutsideBack, which sits one room width to
  /// its left; the bed is exposed as a property.
  /// </summary>
  public class BedroomBrother : InsideRoom
  {
    public BrotherBed BrotherBed { get; private set; }

    public BedroomBrother()
      : base("HouseBack", -Room.RoomWidth, -10000 - Room.RoomHeight, "BedroomBrother")
    {
      this.BrotherBed = new BrotherBed();
      this.BrotherBed.X = this.StartX + PixGame.PixelScale * 10;
      this.BrotherBed.Y = this.FloorMid - this.BrotherBed.Height;

      AddObject(this.BrotherBed);

      var poster = new InteractableEntity();
      poster.InitializeFromSimpleImage("KungFuPoster");
      poster.Name = "Poster";
      poster.LookAtString = "\"Kung Fu FIGHT!\"\nThat game was too\nhard for me...";
      poster.X = this.StartX + PixGame.PixelScale * 35;
      poster.Y = this.StartY + PixGame.PixelScale * 24;

      AddObject(poster);

      var cupboard = new Cupboard();
      cupboard.X = this.StartX + PixGame.PixelScale * 100;
      cupboard.Y = this.FloorBack - cupboard.Height;

      AddObject(cupboard);

      cupboard.AddItem(new Wrench(), true);
    }

    public override void Start()
    {
      base.Start();

      // Brother.Instance is a shared instance, so it must exist before this room starts;
      // activation happens only on a first start while the brother is not ReadyForBed.
      if (this.firstStart && !Brother.Instance.ReadyForBed)
      {
        Brother.Instance.Activate();
      }
    }
  }

  public class WallOutsideBack : OutsideRoom
  {
    public OutsideWindow Window { get; private set; }

    public WallOutsideBack()
      : base("HouseBack", -Room.RoomWidth * 2, -10000 - Room.RoomHeight, "HouseWallBack")
    {
      this.Window = new OutsideWindow();
      // The window's right edge sits 25 pixel-scale units in from EndX: with EndX 2000, window
      // width 120 and PixelScale 4, X = 2000 - 120 - 100 = 1780.
      this.Window.X = this.EndX - this.Window.Width - PixGame.PixelScale * 25;
      this.Window.Y = this.StartY + PixGame.PixelScale * 23;
      this.Window.DoorEntityYOffset = PixGame.PixelScale * 3;

      AddObject(this.Window);
    }
  }

  public class BedroomParents : InsideRoom
  {
    public InsideWindow Window { get; private set; }

    public BedroomParents()
      : base("HouseFront", Room.RoomWidth * 2, -Room.RoomHeight, "BedroomParents")
    {
      this.PlayerSayText = "Mom is busy\nwrapping presents.";

      this.Window = new InsideWindow()
      {
        X = this.StartX + PixGame.PixelScale * 25,
        Y = this.StartY + PixGame.PixelScale * 23
      };

      AddObject(this.Window);

      var cupboard = new Cupboard();
      cupboard.X = this.StartX + PixGame.PixelScale * 50;
      cupboard.Y = this.FloorBack - cupboard.Height;

      AddObject(cupboard);

      var dresser = new SimpleObject("Dresser");
      dresser.X = this.StartX + PixGame.PixelScale * 70;
      dresser.Y = this.FloorBack - dresser.Height;

      AddObject(dresser);

      var bed = new BedParents();
      // The parents' bed is right-aligned 10 units from EndX; Mom stands one unit inside it and
      // keeps the bed in Mom.Bed.
      bed.X = this.EndX - bed.Width - PixGame.PixelScale * 10;
      bed.Y = this.FloorMid - bed.Height;

      AddObject(bed);

      var mom = new Mom();
      mom.X = bed.X + PixGame.PixelScale * 1;
      mom.Y = this.FloorMid - mom.Height;
      mom.Bed = bed;

      AddObject(mom);
    }

  }

  /// <summary>
  /// NextYardGroundLevel, four pixel-scale units above EndY, is the ground line for the fence and
  /// dog house, separate from the floor lines the other props use.
  /// </summary>
  public class FrontYard : OutsideRoom
  {
    public SideDoor SideDoor { get; private set; }
    public Peabody Neighbor { get; private set; }
    public MrPickles Dog { get; private set; }
    public float NextYardGroundLevel { get; private set; }

    public FrontYard()
      : base("HouseFront", -Room.RoomWidth, 0, "FrontYard")
    {
      AddLeftExit();

      this.NextYardGroundLevel = this.EndY - PixGame.PixelScale * 4;

      this.PlayerSayText = "Our neighbor Mr. Peabody's\ninflatable Santa\nis so annoying!";

      var fence = new Fence("FrontFence", 19);
      // Depths in this yard (0.91 fence, 0.94 bushes and Santa, 0.95 tree and dog house) set the
      // relative ordering of these props.
      fence.Depth = 0.91f;

      AddObject(fence, 0, this.NextYardGroundLevel);

      this.Neighbor = new Peabody();
      this.Neighbor.X = this.EndX - PixGame.PixelScale * 60;
      this.Neighbor.Y = this.FloorMid - this.Neighbor.Height;

      this.Dog = new MrPickles();
      // The dog stands nine units right of the neighbor and 0.01 lower in depth, and the neighbor
      // keeps a reference to it through Dog.
      this.Dog.X = this.Neighbor.X + PixGame.PixelScale * 9;
      this.Dog.Y = this.FloorMid - this.Dog.Height;
      this.Dog.Depth = this.Neighbor.Depth - 0.01f;

      this.Neighbor.Dog = this.Dog;

      var bush = new SimpleObject("FlowerBush");
      bush.X = this.StartX + PixGame.PixelScale * 4;
      bush.Y = this.FloorBack - bush.Height;
      bush.Depth = 0.94f;

      AddObject(bush);

      var tree = new NeighborTree();
      tree.X = this.StartX + PixGame.PixelScale * 41;
      tree.Y = this.FloorBack - tree.Height;
      tree.Depth = 0.95f;

      AddObject(tree);

      // The lights start hidden at five times scale and are stored in the tree through AddItem,
      // the same call the cupboards and dryer use for their contents.
      var lights = new XmasLight();
      lights.Visible = false;
      lights.Scale = 5.0f;

      tree.AddItem(lights, true);

      var santa = new Santa();
      santa.X = this.StartX + PixGame.PixelScale * 17;
      santa.Y = this.FloorBack - santa.Height;
      santa.Depth = 0.94f;

      AddObject(santa);

      bush = new SimpleObject("FlowerBush");
      bush.X = this.StartX + PixGame.PixelScale * 55;
      bush.Y = this.FloorBack - bush.Height;
      bush.Depth = 0.94f;

      AddObject(bush);

      var dogHouse = new InteractableEntity();
      dogHouse.InitializeFromSimpleImage("DogHouse");
      dogHouse.Name = "Dog House";
      dogHouse.LookAtString = "Mr. Peabody keeps\nhis dog in the house\nduring the winter."; 
      dogHouse.X = this.StartX + PixGame.PixelScale * 95;
      dogHouse.Y = NextYardGroundLevel - dogHouse.Height;
      dogHouse.Depth = 0.95f;

      AddObject(dogHouse);
    }

  }

  /// <summary>
  /// Two room widths left of origin with only a right exit; StartMoveX is moved 60 pixel-scale
  /// units right of its inherited value.
  /// </summary>
  public class FrontStreet : OutsideRoom
  {
    public FrontStreet()
      : base("HouseFront", -Room.RoomWidth * 2, 0, "FrontStreet")
    {
      AddRightExit();

      this.StartMoveX += PixGame.PixelScale * 60;
    }
  }

  /// <summary>
  /// One room height below the front row, with StartMoveX moved 49 units right; Dad stands between
  /// the furnace and his toolbox.
  /// </summary>
  public class LaundryRoom : InsideRoom
  {
    public LaundryRoom()
      : base("HouseFront", Room.RoomWidth * 2, Room.RoomHeight, "LaundryRoom")
    {
      this.PlayerSayText = "Looks like Dad\nis trying to fix\nthe furnace.";

      this.StartMoveX += PixGame.PixelScale * 49;

      var furnace = new Furnace();
      furnace.X = this.StartX + PixGame.PixelScale * 20;
      furnace.Y = this.FloorFront - furnace.Height;

      AddObject(furnace);

      var dad = new Dad();
      dad.X = this.StartX + PixGame.PixelScale * 33;
      dad.Y = this.FloorMid - dad.Height;

      AddObject(dad);

      var tools = new ToolBox();
      tools.X = this.StartX + PixGame.PixelScale * 46;
      tools.Y = this.FloorMid - tools.Height;

      AddObject(tools);

      // The toolbox keeps a reference to this same Dad instance, assigned after both are added.
      tools.Dad = dad;

      var washer = new WashingMachine();
      washer.X = this.StartX + PixGame.PixelScale * 60;
      washer.Y = this.FloorMid - washer.Height;

      AddObject(washer);

      var dryer = new ClothesDryer();
      dryer.X = this.StartX + PixGame.PixelScale * 85;
      dryer.Y = this.FloorMid - dryer.Height;

      AddObject(dryer);

      dryer.AddItem(new BrotherStocking(), true);
    }
  }


  /// <summary>
  /// A five-step ScriptedSequence is started when this object is added and advanced by Update until
  /// an Interrupt click skips to the real start.
  /// </summary>
  public class IntroSequence : PixObject
  {
    private ScriptedSequence introSequence;
    private FadeCredits introCredits;
    private PixText pressStartText;
    private bool pressStartVisible;

    public IntroSequence()
    {
      this.introSequence = new ScriptedSequence()
      {
        Steps = new SequenceStep[]
        {
          // Fade In, Start Game
          new SequenceStep() { StepLengthSeconds = 4.0f,
            StartAction = () =>
            {
              AdventureGameState.Instance.FadeIn(1.0f);

              // The camera starts one room width left and four room heights up and scrolls with
              // CameraDY 40 while the game starts beneath it.
              PixGame2D.Instance.CameraX = -Room.RoomWidth;
              PixGame2D.Instance.CameraY = -Room.RoomHeight * 4;
              PixGame2D.Instance.CameraDY = 40;

              InGame.Instance.StartGame();
            }
          },
          // Zoom by credits
          new SequenceStep() { 
            FinishCheck = (sequence) => {
              // This step has no fixed length and ends once the camera passes the resting Y, where
              // the screen bottom lies BottomLetterbox below Room.RoomHeight: with RoomHeight 720,
              // ScreenHeight 720 and letterbox 40, it ends once CameraY exceeds 40.
              return PixGame2D.Instance.CameraY > Room.RoomHeight - (PixGame.Instance.ScreenHeight) + AdventureGameState.Instance.BottomLetterbox;
            },
            StartAction = () =>
            {
              PixGame.Instance.AddObject(this.introCredits);
            }
          },
          new SequenceStep() { StepLengthSeconds = 8.0f,
            StartAction = () =>
            {
              // Scrolling stops and CameraY is snapped back to the same resting value, removing
              // any overshoot from the last frame.
              PixGame2D.Instance.CameraDY = 0;
              PixGame2D.Instance.CameraY = Room.RoomHeight - (PixGame.Instance.ScreenHeight) + AdventureGameState.Instance.BottomLetterbox;
              PixGame.Instance.AddObject(this.pressStartText);
            }
          },
          new SequenceStep() { StepLengthSeconds = 1.5f,
            StartAction = () =>
            {
              // The prompt disappears after its 8-second step, and a 0.6-second fade-out runs
              // inside this 1.5-second step before the last step starts the game.
              pressStartVisible = false;
              PixGame.Instance.RemoveObject(this.pressStartText);
              InGame.Instance.FadeOut(0.6f);
            }
          },
          new SequenceStep() {
            StartAction = () =>
            {
              InGame.Instance.ReallyStartGame();
            }
          }
        }
      };

      // The prompt wording is chosen first by store type, then by whether a controller is the
      // primary input; otherwise it asks for a click.
      this.pressStartText = new PixText() { Text = AppStore.StoreType == EAppStore.Xbox ? "Press Menu to Start" : PixGame.InputManager.UseControllerAsPrimaryInput() ? "Press Start" : "Click to Start", Color = PixColor.Yellow };
      this.pressStartText.DrawAbsolute = true;
      this.pressStartText.Depth = 0;
      // The prompt is centered in screen space: with ScreenWidth 1280 and text width 200, X = 540;
      // Y sits at 60% of the screen height.
      this.pressStartText.X = (PixGame.Instance.ScreenWidth - this.pressStartText.Width) / 2;
      this.pressStartText.Y = PixGame.Instance.ScreenHeight * 0.6f;

      this.introCredits = new FadeCredits()
      {
        Centered = true,
        TextColor = PixColor.Yellow,
        Credits = new string[]
        {
          "Quiet Christmas",
          "A \"Quiet, Please!\" Game",
          "from Brightfold Games"
        }
      };

    }

    public override void AddedToGame()
    {
      base.AddedToGame();

      PixGame.Instance.BackgroundColor = PixColor.Black;

      this.introSequence.Start();
    }

    /// <summary>
    /// Credits and prompt are removed whether or not the sequence reached the steps that add them.
    /// </summary>
    public override void RemovedFromGame()
    {
      base.RemovedFromGame();

      PixGame.Instance.RemoveObject(this.introCredits);
      PixGame.Instance.RemoveObject(this.pressStartText);
    }

    public override void Update(float secondsElapsed)
    {
      base.Update(secondsElapsed);

      // An Interrupt click skips all remaining steps and sets MoveCameraInstantly; the sequence is
      // not updated on that frame.
      if (PixGame.InputManager.WasClicked("Interrupt"))
      {
        InGame.Instance.ReallyStartGame();
        AdventureGameState.Instance.MoveCameraInstantly = true;
      }
      else
      {
        this.introSequence.Update(secondsElapsed);
      }
    }
  }


  /// <summary>
  /// A seven-step sequence returns to the living room, fades through black to the kitten scene,
  /// then clears everything for credits; AddedToGame also removes the player.
  /// </summary>
  public class EndingSequence : PixObject
  {
    private ScriptedSequence endSequence;
    private ScrollingCredits credits;
    private PixSoundInstance bellSound;

    public EndingSequence()
    {
      // FinishAction binds InGame.Instance.ShowGameOver when this constructor runs, so
      // InGame.Instance must already be set, and the credits later call it on that instance.
      this.credits = new ScrollingCredits()
      {
        Credits = new string[]
        {
          "Quiet Christmas",
          "",
          "",
          "A \"Quiet, Please!\" Game",
          "by Brightfold Games",
          "",
          "http://brightfold.example",
          "Facebook: BrightfoldGames",
          "Twitter: @BrightfoldGames",
          "",
          "",
          "Programming, Art, Sound:",
          "",
          " Alex Morrow",
          "",
          "",
          "Game Design:",
          "",
          " Alex Morrow",
          " Dana Whitfield",
          "",
          "",
          "Font:",
          "",
          " Ken Aramaki",
          "",
          "",
          "Thanks to the following",
          "freesound.org users:",
          "",
          " frostbyte",
          " AuntMarigold",
          " tonwerk",
          " Ravell",
          " qwz2001",
          " HzRider",
          " PedroValdez",
          " Lomvaar",
          " jkessler",
          " tinyechoes"
        },
        FinishAction = InGame.Instance.ShowGameOver
      };

      this.endSequence = new ScriptedSequence()
      {
        Steps = new SequenceStep[]
        {
          // Back to start
          new SequenceStep() { StepLengthSeconds = 4.5f,
            StartAction = () =>
            {
              // With CameraFocusEntity null and MoveCameraInstantly set, UpdateCamera positions
              // the view at once; CameraY is then forced to the resting value the intro ended on.
              AdventureGameState.Instance.SetRoom(AdventureGameState.Instance.GetRoom("LivingRoom"), false);
              AdventureGameState.Instance.CameraFocusEntity = null;
              AdventureGameState.Instance.MoveCameraInstantly = true;
              AdventureGameState.Instance.UpdateCamera();
              PixGame2D.Instance.CameraY = Room.RoomHeight - (PixGame.Instance.ScreenHeight) + AdventureGameState.Instance.BottomLetterbox;
            }
          },
          new SequenceStep() { StepLengthSeconds = 2f,
            StartAction = () =>
            {
              InGame.Instance.FadeOut(2f);
            }
          },
          new SequenceStep() { StepLengthSeconds = 2f
          },
          new SequenceStep() { StepLengthSeconds = 6.0f,
            StartAction = () =>
            {
              InGame.Instance.FadeIn(0.6f);
              // Centers the living room horizontally: StartX 0, ScreenWidth 1280 and RoomWidth
              // 1000 give CameraX -140. The as-cast yields null, and AddKittens then throws, if
              // that room is not a LivingRoom.
              PixGame2D.Instance.CameraX = AdventureGameState.Instance.GetRoom("LivingRoom").StartX -
                (PixGame.Instance.ScreenWidth - Room.RoomWidth) / 2;
              (AdventureGameState.Instance.GetRoom("LivingRoom") as LivingRoom).AddKittens();
            }
          },
          new SequenceStep() { StepLengthSeconds = 5f,
            StartAction = () =>
            {
              InGame.Instance.FadeOut(3f);
            }
          },
          new SequenceStep() { StepLengthSeconds = 1.0f,   
            StartAction = () =>
            {
              // Removing everything but this sequence keeps its Update and later steps running; a
              // new black ScreenFade gets FadeIn(0.6f), and the camera returns to the origin for
              // the credits.
              PixGame.Instance.RemoveAllObjectsExcept(this);
              PixGame.Instance.BackgroundColor = PixColor.Black;
              var fade = new ScreenFade(PixColor.Black, 0.01f);
              fade.FadeIn(0.6f);
              PixGame.Instance.Scene.AddObject(fade, false);
              PixGame2D.Instance.CameraX = PixGame2D.Instance.CameraY = 0;

              // The sound instance is kept so RemovedFromGame can stop it; it stays null until
              // this step runs, which the null check there accounts for.
              this.bellSound = PixGame.Instance.StartSound("SleighBells", true);
            }
          },
          // Credits
          new SequenceStep() {
            StartAction = () =>
            {
              // The last step has no length; what follows is driven by the credits' FinishAction.
              InGame.Instance.InCredits = true;
              PixGame.Instance.Scene.AddObject(this.credits, false);
            }
          }
        }
      };
    }

    public override void AddedToGame()
    {
      base.AddedToGame();

      this.endSequence.Start();

      // The player is removed right after the sequence is started.
      PixGame.Instance.RemoveObject(AdventureGameState.Instance.Player);
    }

    public override void RemovedFromGame()
    {
      base.RemovedFromGame();

      if (this.bellSound != null)
      {
        this.bellSound.Stop();
      }
    }

    public override void Update(float secondsElapsed)
    {
      base.Update(secondsElapsed);

      this.endSequence.Update(secondsElapsed);
    }
  }




  /// <summary>
  /// Snow that stays inside the view: each update moves a flake by its velocity, wraps it back into
  /// the camera rectangle and sometimes redraws its drift.
  /// </summary>
  public class SnowParticle : PixParticleType
  {
    public float Depth { get; set; }
    public float DriftDelta { get; set; }
    public float Gravity { get; set; }

    public SnowParticle()
    {
      // Depth 0.5 is copied to each particle in InitParticle, and Gravity, four pixel-scale units,
      // is the base of DY.
      this.Depth = 0.5f;
      this.Duration = 0;
      this.Gravity = PixGame.PixelScale * 4;
    }

    public override void InitParticle(PixParticle particle)
    {
      base.InitParticle(particle);

      particle.Depth = this.Depth;
    }

    public override bool UpdateParticle(PixParticle particle, float secondsElapsed)
    {
      particle.X += particle.DX * secondsElapsed;
      particle.Y += particle.DY * secondsElapsed;

      // Loops rather than single checks, so a large camera jump still brings the flake back. A
      // flake past the bottom reappears one PixelScale above the top at a random X in view: with
      // CameraY 0, ScreenHeight 720 and PixelScale 4, Y 721 becomes -3.
      while (particle.Y > PixGame2D.Instance.CameraY + PixGame.Instance.ScreenHeight)
      {
        particle.Y -= PixGame.Instance.ScreenHeight + PixGame.PixelScale;
        particle.X = PixGame2D.Instance.Scene.CameraX + PixGame.Random.Next(PixGame.Instance.ScreenWidth);
      }

      while (particle.Y < PixGame2D.Instance.CameraY - PixGame.PixelScale)
      {
        particle.Y += PixGame.Instance.ScreenHeight + PixGame.PixelScale;
      }

      // The horizontal wrap shifts by a screen width, plus one PixelScale when leaving on the
      // right.
      while (particle.X > PixGame2D.Instance.CameraX + PixGame.Instance.ScreenWidth)
      {
        particle.X -= PixGame.Instance.ScreenWidth + PixGame.PixelScale;
      }

      while (particle.X < PixGame2D.Instance.CameraX - PixGame.PixelScale)
      {
        particle.X += PixGame.Instance.ScreenWidth;
      }

      // When the check passes, DX is redrawn around zero and DY around Gravity across DriftDelta:
      // DriftDelta 4 and a draw of 0.25 give DX = -2 + 1 = -1. With DriftDelta at its default 0,
      // the velocity becomes exactly (0, Gravity).
      if (PixGame.Random.Next() < 0.1f)
      {
        particle.DX = -(DriftDelta / 2) + (DriftDelta * PixGame.Random.Next());
        particle.DY = this.Gravity - (DriftDelta / 2) + (DriftDelta * PixGame.Random.Next());
      }

      // Returns true on every call, so nothing here ends a flake.
      return true;
    }
  }

  /// <summary>
  /// Steers the camera-focused MovingActor left or right by comparing the finger with the actor's
  /// on-screen X; for any other focus, touches and gestures are passed on.
  /// </summary>
  public class GameTouchArea : UIElement
  {
    /// <summary>
    /// dx holds the side of the actor the tracked finger is on (1 right, -1 left, 0 released);
    /// touchID is the most recently pressed finger, whose release clears it.
    /// </summary>
    private float dx;
    private int touchID;

    public override bool HandleTouch(PixTouch touch)
    {
      if (AdventureGameState.Instance.CameraFocusEntity != null
        && AdventureGameState.Instance.CameraFocusEntity is MovingActor)
      {
        var player = AdventureGameState.Instance.CameraFocusEntity as MovingActor;

        // Converts the actor's world X to screen X so it can be compared with the touch position.
        var screenX = player.MidX - PixGame2D.Instance.CameraX;

        switch (touch.TouchState)
        {
          // Held keeps forcing movement only while the finger stays on the side stored in dx;
          // after a release dx is 0, and a finger that crossed sides without a Moved event applies
          // no force.
          case EPixTouchState.Held:
            {
              if (touch.Position.X > screenX)
              {
                if (this.dx == 1)
                {
                  player.ForceMove = 1;
                }
              }
              else
              {
                if (this.dx == -1)
                {
                  player.ForceMove = -1;
                }
              }

              break;
            }
          case EPixTouchState.Moved:
            {
              // See if finger has moved to other side of player
              if (touch.Position.X > screenX)
              {
                this.dx = 1;
                player.ForceMove = 1;
              }
              else
              {
                this.dx = -1;
                player.ForceMove = -1;
              }
              break;
            }
          // Pressed only records the side and the finger; movement begins on the following Moved
          // or Held event.
          case EPixTouchState.Pressed:
            {
              if (touch.Position.X > screenX)
              {
                this.dx = 1;
              }
              else
              {
                this.dx = -1;
              }

              this.touchID = touch.TouchID;
              break;
            }
          case EPixTouchState.Released:
            {
              // Only the finger recorded at the last Pressed clears dx, so lifting a different
              // finger leaves steering on.
              if (this.touchID == touch.TouchID)
              {
                this.dx = 0;
              }

              break;
            }
        }

        // The touch is consumed whenever the focus is a MovingActor, whatever its state.
        return true;
      }

      // Don't eat touch
      return false;
    }

    public override bool HandleGesture(PixGesture gesture)
    {
      if (AdventureGameState.Instance.CameraFocusEntity != null
        && AdventureGameState.Instance.CameraFocusEntity is MovingActor)
      {
        var player = AdventureGameState.Instance.CameraFocusEntity as MovingActor;

        switch (gesture.GestureType)
        {
          case EPixGestureType.Tap:
            {
              // The tap's screen X plus CameraX gives the world X the actor walks to.
              player.GoToX(gesture.Position.X + PixGame2D.Instance.CameraX);
              break;
            }
          case EPixGestureType.DoubleTap:
            {
              // A double tap within 20 pixel-scale units of the actor's middle (80 when PixelScale
              // is 4) injects an Interact press; farther ones do nothing.
              if (Math.Abs(player.MidX - (gesture.Position.X + PixGame2D.Instance.CameraX)) < PixGame.PixelScale * 20)
              {
                PixGame.InputManager.AddPressed("Interact");
              }
              break;
            }
          // Hold, drag and flick are consumed without action; Pinch and TwoFingerDrag have no case
          // but are still consumed.
          case EPixGestureType.Hold:
            {
              break;
            }
          case EPixGestureType.Drag:
            {
              break;
            }
          case EPixGestureType.Flick:
            {
              break;
            }
        }

        return true;
      }
      
      // Don't eat gesture
      return false;
    }
  }

  // Z-Order stack for UI elements
  public class UIStack : UIElementWrapper
  {
    /// <summary>
    /// Each method here keeps Child equal to the stack's top, or null when the stack is empty, and
    /// flags a layout update after every change.
    /// </summary>
    protected Stack<UIElement> elementStack = new Stack<UIElement>();

    /// <summary>
    /// Stack.Peek throws InvalidOperationException when the stack is empty, so read this only while
    /// an element is pushed.
    /// </summary>
    public UIElement ActiveElement
    {
      get
      {
        return this.elementStack.Peek();
      }
    }

    public void Clear()
    {
      this.elementStack.Clear();

      this.Child = null;

      PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
    }

    public void PushElement(UIElement element)
    {
      this.elementStack.Push(element);
      this.Child = element;
      PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
    }

    /// <summary>
    /// Popping an empty stack changes nothing except setting Child to null and requesting layout.
    /// </summary>
    public void PopElement()
    {
      if (this.elementStack.Count > 0)
      {
        this.elementStack.Pop();
      }

      if (this.elementStack.Count > 0)
      {
        this.Child = this.elementStack.Peek();
      }
      else
      {
        this.Child = null;
      }

      PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
    }
  }

  public class BackPopStack : UIStack
  {
    public override void HandleInput(PixInputManager inputManager)
    {
      base.HandleInput(inputManager);

      // Requiring more than one element means the back input never pops the bottom element; the
      // sound plays only when a pop happens.
      if (PixGame.InputManager.WasPressed("MenuBack") && this.elementStack.Count > 1)
      {
        PopElement();
        PixGame.Instance.PlaySound("MenuBack");
      }
    }
  }

  public class Popup : InputDialog
  {
    /// <summary>
    /// Inputs are added in the given order; with no inputs, params supplies an empty array and the
    /// dialog gets none.
    /// </summary>
    public Popup(string bodyText, params DialogInput[] inputs)
      : base(PixGame.Instance.GetImage("PopupOutlineNinePatch"),
        new TextBlock(bodyText))
    {
      // Add input options
      foreach (DialogInput input in inputs) AddInput(input);
    }
  }
}
