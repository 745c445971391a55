/*
 * Runs the main play state. The constructor sets up the snow and snowball particles. On the first
 * Start it shows the intro sequence; on later Starts it builds the world at once. StartGame lays
 * out every room, door, the brother and a band of drifting clouds, then points the view at
 * FrontYard. Bringing the player in is deferred: ReallyStartGame only raises a flag, and the next
 * Update runs DoReallyStartGame, which places the player in Bedroom, sets up the camera and shows
 * the buttons again. EndGame hides the buttons and hands off to the ending sequence.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PixelEngine;
using AdventureLib;

namespace AloneXmas
{
    public class InGame: AdventureGameState
    {
        public bool InCredits { get; set; }

        /// <summary>
        /// Both sequences are created once in the constructor and reused. Start adds the intro to
        /// the game only the first time, DoReallyStartGame removes it from the scene, and EndGame
        /// adds the ending.
        /// </summary>
        IntroSequence introSequence;
        EndingSequence endingSequence;

        /// <summary>
        /// Stays false until the first Start, so the intro is shown once per InGame instance. Every
        /// later Start goes straight to StartGame and ReallyStartGame.
        /// </summary>
        bool showedIntro;

        public bool GameStarted { get; set; }

        /// <summary>
        /// Set by ReallyStartGame and read by Update, which calls DoReallyStartGame once and then
        /// clears the flag.
        /// </summary>
        public bool ReallyStartGameNextFrame { get; set; }

        /// <summary>
        /// Hides the base Instance. Because it uses an as cast, it yields null whenever the shared
        /// state is not an InGame.
        /// </summary>
        public static new InGame Instance
        {
            get
            {
                return AdventureGameState.Instance as InGame;
            }
        }

        /// <summary>
        /// Hides the base Player. The getter yields null if the stored player is not an
        /// AlonePlayer, and the setter writes to the base property, so both views refer to the same
        /// object.
        /// </summary>
        public new AlonePlayer Player
        {
            get
            {
                return base.Player as AlonePlayer;
            }

            protected set
            {
                base.Player = value;
            }
        }

        /// <summary>
        /// Returned by reference through Kittens, so callers change this same list.
        /// </summary>
        List<Kitten> kittens = new List<Kitten>();

        public List<Kitten> Kittens { get { return kittens; } } 

        /// <summary>
        /// Kept apart from the base PixelParticleSystem; Update and DrawImages advance and draw it
        /// after the base state.
        /// </summary>
        public PixelParticleSystem SnowParticleSystem { get; private set; }

        /// <summary>
        /// Shared template for snowball bursts. Snowball.Explode sets its BaseY to the room floor
        /// before each burst.
        /// </summary>
        public SimplePhysicsParticle SnowballParticle { get; private set; }

        public InGame() : base()
        {
            SnowParticleSystem = new PixelParticleSystem(PixGame.PixelScale, 256);
            SnowParticleSystem.MakeSingleDepth(true);

            // Snowball chunks last about 1 second, varied by 0.3. They scatter with up to 20
            // scaled pixels of random velocity, fall under a gravity of 90 scaled pixels and fade
            // out.
            SnowballParticle = new SimplePhysicsParticle()
            {
                Duration = 1.0f,
                DurationRand = 0.3f,
                DX = 0,
                DY = 0,
                VelocityRand = 20 * PixGame.PixelScale,
                Gravity = 90 * PixGame.PixelScale,
                Fade = true
            };
            // Registered on the base particle system, not the snow system; Snowball.Explode emits
            // it through AdventureGameState.Instance.PixelParticleSystem.
            this.PixelParticleSystem.AddParticleType("Snowball", SnowballParticle);

            // Snow flakes sit at depth 0.99 and drift by 2 scaled pixels.
            SnowParticleSystem.AddParticleType("Snow", new SnowParticle()
            {
                Depth = 0.99f,
                DriftDelta = PixGame.PixelScale * 2
            });

            UIElements.Add(new GameTouchArea());
            this.introSequence = new IntroSequence();
            this.endingSequence = new EndingSequence();
        }

        public override void Start()
        {
            base.Start();

            // The snow system is bound to the current Scene each time the state starts, after
            // base.Start has run.
            SnowParticleSystem.SetScene(Scene);

            InCredits = false;
           
            // On the first start the button dock and menu button are hidden, when they exist,
            // while the intro plays; DoReallyStartGame makes them visible again.
            if (!showedIntro)
            {
                showedIntro = true;

                if (inputButtonDock != null)
                {
                    inputButtonDock.Visible = false;
                }

                if (this.menuButton != null)
                {
                    this.menuButton.Visible = false;
                }

                // StartGame is not called on this path; only the intro sequence is added.
                PixGame.Instance.AddObject(this.introSequence);
            }
            else
            {
                // On later starts the world is built now, and the player's entry waits for the
                // next Update.
                StartGame();
                ReallyStartGame();
            }
        }

        public void StartGame()
        {
            // A new player is created on every call, but it is added to the scene only later, in
            // DoReallyStartGame.
            Player = new AlonePlayer();

            // Vita store builds seed 50 flakes instead of 100.
            int numSnowFlakes = 100;
            if (AppStore.StoreType == EAppStore.Vita)
            {
                numSnowFlakes = 50;
            }
            // Old flakes are cleared first, so a repeated start does not add to the snow already
            // on screen.
            SnowParticleSystem.Clear();
            // Start with some snow everywhere
            for (int i = 0; i < numSnowFlakes; i++)
            {
                // Each flake is placed at a random point inside the current camera view.
                SnowParticleSystem.Emit("Snow",
                    Scene.CameraX + PixGame.Random.Next(PixGame.Instance.ScreenWidth),
                    Scene.CameraY + PixGame.Random.Next(PixGame.Instance.ScreenHeight), 0, PixColor.White);
            }

            // The HouseFront zone gets a ground level of 48 scaled pixels. Plain Room entries
            // below take a zone name, an x and y given in multiples of Room.RoomWidth and
            // Room.RoomHeight, and a final name.
            AddZone(new Zone() { Name = "HouseFront" });
            SetZoneGroundLevel("HouseFront", PixGame.PixelScale * 48);
            var frontStreet = new FrontStreet();
            AddRoom("FrontStreet", frontStreet);
            // LeftStreet is a plain room in the HouseFront zone, three room widths left of x = 0.
            AddRoom("LeftStreet", new Room("HouseFront", -Room.RoomWidth * 3, 0, "LeftStreet"));
            var frontYard = new FrontYard();
            AddRoom("FrontYard", frontYard);
            var livingRoom = new LivingRoom();
            AddRoom("LivingRoom", livingRoom);
            // This side door between the front yard and the living room is given extra offsets of
            // 2 scaled pixels and 0.
            AddSideDoor(new SideDoor(), frontYard, livingRoom, PixGame.PixelScale * 2, 0);
            var kitchen = new Kitchen();
            AddRoom("Kitchen", kitchen);
            AddSideDoor(new SideDoor(), livingRoom, kitchen);
            var hallway = new Hallway();
            AddRoom("Hallway", hallway);
            // The kitchen and the hallway are joined by a pair of stairs: the way up sits 11
            // scaled pixels into the kitchen and the way down 25 into the hallway.
            AddDoor(kitchen, new StairsUp(), PixGame.PixelScale * 11, 0, hallway, new StairsDown(), PixGame.PixelScale * 25, 0, "Ladder", "Ladder");
            var diningRoom = new DiningRoom();
            AddRoom("DiningRoom", diningRoom);
            AddSideDoor(new SideDoor(), kitchen, diningRoom);
            var roofRight = new RoofRight();
            AddRoom("RoofRight", roofRight);
            var roofLeft = new RoofLeft();
            AddRoom("RoofLeft", roofLeft);
            var porch = new Porch();
            AddRoom("Porch", porch);
            // A living room door at 100 scaled pixels is paired with a porch door through
            // AddDoorToFlipside.
            AddDoorToFlipside(livingRoom, new Door(), PixGame.PixelScale * 100, 0, porch, new Door(), "OpenDoor");
            var garage = new Garage();
            AddRoom("Garage", garage);
            // In trial mode the garage, brother's bedroom and parents' bedroom doors get
            // ShowUpsell as their OpenAction. In the full game OpenAction stays null.
            AddSideDoor(new SideDoor()
            {
                OpenAction = PixGame.Instance.IsTrialMode ? Instance.ShowUpsell : null
            }, garage, porch);
            var backyard = new Backyard();
            AddRoom("Backyard", backyard);
            var bedroom = new Bedroom();
            AddRoom("Bedroom", bedroom);
            AddSideDoor(new SideDoor(), bedroom, hallway);
            var bedroomBrother = new BedroomBrother();
            AddRoom("BedroomBrother", bedroomBrother);
            AddDoorToFlipside(hallway, new Door()
            {
                OpenAction = PixGame.Instance.IsTrialMode ? Instance.ShowUpsell : null
            }, PixGame.PixelScale * 45, 0, bedroomBrother, new Door(), "OpenDoor");
            // The brother stands 40 scaled pixels into his bedroom with his feet on the floor: his
            // Y is FloorMid minus his Height.
            var brother = new Brother();
            brother.Room = bedroomBrother;
            brother.X = bedroomBrother.StartX + PixGame.PixelScale * 40;
            brother.Y = bedroomBrother.FloorMid - brother.Height;
            Scene.AddObject(brother);
            var bedroomParents = new BedroomParents();
            AddRoom("BedroomParents", bedroomParents);
            AddSideDoor(new SideDoor()
            {
                OpenAction = PixGame.Instance.IsTrialMode ? Instance.ShowUpsell : null
            }, hallway, bedroomParents);
            var wallOutsideBack = new WallOutsideBack();
            AddRoom("WallOutsideBack", wallOutsideBack);
            // The HouseBack rooms are placed at y = -10000, -10000 minus one RoomHeight, or -10000
            // minus two RoomHeights, while the HouseFront rooms here use y = 0 or RoomHeight.
            AddRoom("WallOutsideFront", new Room("HouseBack", 0, -10000 - Room.RoomHeight, "HouseWallFront"));
            AddRoom("FrontFromBehind", new Room("HouseBack", Room.RoomWidth, -10000, "FrontYard"));
            AddRoom("RoofOutsideBack", new Room("HouseBack", -Room.RoomWidth,
                -10000 - Room.RoomHeight * 2, "RoofOutsideBack"));
            AddRoom("RoofOutsideFront", new Room("HouseBack", 0,
                -10000 - Room.RoomHeight * 2, "RoofOutsideFront"));
            var backRoomFront = new BackRoomFront();
            AddRoom("BackRoomFront", backRoomFront);
            AddSideDoor(new SideDoor(), diningRoom, backRoomFront);
            AddRoom("BackerYardFront", new BackerYardFront());
            AddRoom("BackerYardUnderground", new Room("HouseFront", Room.RoomWidth * 4, Room.RoomHeight, "Underground"));
            var backRoomBack = new BackRoomBack();
            AddRoom("BackRoomBack", backRoomBack);
            AddRoom("BackerYardBack", new Room("HouseBack", -Room.RoomWidth * 4, -10000, "FrontYard"));
            AddDoorToFlipside(backRoomFront, new Door(), PixGame.PixelScale * 10, 0, backRoomBack, new Door(), "OpenDoor");
            var backRoomBasement = new BackRoomBasement();
            AddRoom("BackRoomBasement", backRoomBasement);
            AddDoor(backRoomFront, new StairsDown(), PixGame.PixelScale * 30, 0, backRoomBasement, new StairsUp(), PixGame.PixelScale * 10, 0, "Ladder", "Ladder");
            var laundryRoom = new LaundryRoom();
            AddRoom("LaundryRoom", laundryRoom);
            AddSideDoor(new SideDoor(), laundryRoom, backRoomBasement);
            AddRoom("Underground", new Room("HouseFront", Room.RoomWidth, Room.RoomHeight, "Underground"));

            // Clouds run from one room width left of the front street to one room width right of
            // the dining room. Each cloud sits 0.0001 deeper than the one before it, and each one
            // is limited by MinX and MaxX to the same span.
            float cloudStart = frontStreet.StartX - Room.RoomWidth;
            float cloudEnd = diningRoom.EndX + Room.RoomWidth;
            for (float cloudPos = cloudStart, depth = 0.99f; cloudPos < cloudEnd; depth += 0.0001f)
            {
                Cloud cloud = new Cloud();
                cloud.Depth = depth;
                cloud.X = cloudPos;
                cloud.MinX = cloudStart;
                cloud.MaxX = cloudEnd;
                // Next(20) is added to -15 before scaling, so a roll of 5 puts the cloud at -10
                // scaled pixels.
                cloud.Y = (-15 + PixGame.Random.Next(20)) * PixGame.PixelScale;
                cloud.DX = 2 + PixGame.Random.Next() * 2.5f * PixGame.PixelScale;
                Scene.AddObject(cloud);
                // The gap to the next cloud is RoomWidth times (0.5 plus half of
                // PixGame.Random.Next()). The loop ends once the position reaches cloudEnd.
                cloudPos += Room.RoomWidth * (0.5f + PixGame.Random.Next() * 0.5f);
            }

            // The view starts on the front yard; the player is not placed here.
            SetRoom(GetRoom("FrontYard"));
        }

        /// <summary>
        /// Only raises the flag; the next Update runs DoReallyStartGame.
        /// </summary>
        public void ReallyStartGame()
        {
            ReallyStartGameNextFrame = true;
        }

        /// <summary>
        /// Fades in, removes the intro from the scene and adds the player to the scene. The player
        /// is put in Bedroom, 85 scaled pixels from its start, with its feet on FloorMid (Y is
        /// FloorMid minus Height). The camera then follows the player with free vertical movement,
        /// without ground fixing or centring.
        /// </summary>
        public void DoReallyStartGame()
        {
            GameStarted = true;

            FadeIn(1);
            Scene.RemoveObject(introSequence);

            Scene.CameraDY = 0;

            // The player's Room is set before SetRoom, so the view and CurrentRoom match the
            // player's room when X and Y are computed from CurrentRoom.
            Scene.AddObject(Player);
            Player.Room = GetRoom("Bedroom");
            SetRoom(Player.Room);
            Player.X = CurrentRoom.StartX + PixGame.PixelScale * 85;
            Player.Y = CurrentRoom.FloorMid - Player.Height;
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
            CameraFocusEntity = Player;
            FreeCameraY = true;
            AdventureGameState.Instance.FixCameraToGround = false;
            AdventureGameState.Instance.CenterCameraOnEntity = false;

            // The camera jumps straight to the player rather than moving from where the intro left
            // it; UpdateCamera below applies this at once.
            MoveCameraInstantly = true;

            if (inputButtonDock != null)
            {
                inputButtonDock.Visible = true;
            }

            if (this.menuButton != null)
            {
                this.menuButton.Visible = true;
            }

            UpdateCamera();
        }

        /// <summary>
        /// Only clears any pressed input held by PixGame.InputManager.
        /// </summary>
        public void StopGame()
        {
            PixGame.InputManager.ClearPressed();
        }

        /// <summary>
        /// Clears input, hides the dock and menu button, drops the camera target and adds the
        /// ending sequence to the scene.
        /// </summary>
        public void EndGame()
        {
            StopGame();

            if (inputButtonDock != null)
            {
                inputButtonDock.Visible = false;
            }

            if (menuButton != null)
            {
                menuButton.Visible = false;
            }

            CameraFocusEntity = null;
            Scene.AddObject(endingSequence);
        }

        /// <summary>
        /// Both overloads call the base ShowUpsell with a fixed message and return its result.
        /// </summary>
        public bool ShowDownstairsUpsell(PixEntity entity)
        {
            return ShowUpsell(entity, "Uh oh - you can't go downstairs");
        }

        public bool ShowUpsell(PixEntity entity)
        {
            return ShowUpsell(entity, "Uh oh - you can't go in there");
        }

        /// <summary>
        /// Pauses the game and offers two buttons, both of which close the popup: Close resumes the
        /// game, and Main Menu opens the pause menu.
        /// </summary>
        public void ShowCreditInterrupt()
        {
            PixGame.Instance.PauseGame();

            ShowPopup("Thanks for playing!\n\nIf you haven't already, be sure\nto check out our other games!", new DialogInput[]
            {
                new DialogInput()
                {
                    Text = "Close",
                    ButtonName = "ContinueOrBack",
                    Action = PixGame.Instance.ResumeGame,
                    CloseOnInput = true
                },
                new DialogInput()
                {
                    Text = "Main Menu",
                    ButtonName = "VisitWebsite",
                    CloseOnInput = true,
                    Action = AdventureGame.Instance.ShowPauseMenu
                }
            });
        }

        /// <summary>
        /// A single Main Menu button that opens the pause menu and leaves the popup open, since
        /// CloseOnInput is false.
        /// </summary>
        public void ShowGameOver()
        {
            ShowPopup("Thanks for playing!\n\nIf you haven't already, be sure\nto check out our other games!", new DialogInput[]
            {
                new DialogInput()
                {
                    Text = "Main Menu",
                    ButtonName = "ContinueOrBack",
                    CloseOnInput = false,
                    Action = AdventureGame.Instance.ShowPauseMenu
                }
            });
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            // Runs after base.Update. The flag is cleared after the call, so DoReallyStartGame
            // runs once for each ReallyStartGame.
            if (ReallyStartGameNextFrame)
            {
                DoReallyStartGame();
                ReallyStartGameNextFrame = false;
            }

            SnowParticleSystem.Update(secondsElapsed);
        }

        /// <summary>
        /// Snow is drawn after the base images.
        /// </summary>
        public override void DrawImages()
        {
            base.DrawImages();

            SnowParticleSystem.Draw();
        }
    }
}
