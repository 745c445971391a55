/*
 * Sets up the game. The constructor picks the pixel scale and global flags. LoadContent then sets
 * the asset folders, loads the image manifest, registers the font and each sound by name, adds the
 * logo, in-game and pause-menu states, and selects the first state. The static Instance gives
 * other code access to the running game. ShowPauseMenu keeps the pause menu closed until play has
 * started. ArrowTouchButton is a touch button that dims when released.
 */
using System.IO;

using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    public class ArrowTouchButton : TouchButton
    {
        public ArrowTouchButton(string name)
            : base(name)
        { }

        /// <summary>
        /// The base runs first so Pressed already holds the new state. The button is fully opaque
        /// while held and drawn at 0.8 alpha otherwise.
        /// </summary>
        protected override void PressedChanged()
        {
            base.PressedChanged();
            Alpha = Pressed ? 1f : 0.8f;
        }
    }

    public class AloneXmasGame : AdventureGame
    {
        public static AloneXmasGame Instance
        {
            // Uses an as cast, so it returns null when the running PixGame is not this class.
            get { return PixGame.Instance as AloneXmasGame; }
        }

        public AloneXmasGame(int width, int height)
            : base(width, height)
        {
            // One store type gets scale 3 and every other gets 8. Actors multiply speeds and
            // offsets by this value, so changing it rescales their movement.
            PixGame.PixelScale = (AppStore.StoreType == EAppStore.N3DS ? 3 : 8);

            AboutDialog.GameNameAndVersion = "Quiet Christmas v2.6\nCopyright 2013-2022 Sam Riverstone";

            AdventureGameState.DoSkyGradient = false;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            base.LoadContent();

            GameHost.RequireSignIn = false;

            DefaultFontPath = "Fonts";
            DefaultImagePath = "Textures";

            RequireReadableImages = false;
            DefaultSoundPath = "Audio";
            ImageManifest manifest = DeserializeXml(
                Path.Combine(DefaultImagePath, "ImageManifest.xml"),
                typeof(ImageManifest)) as ImageManifest;
            LoadImageManifest(manifest);

            // This lookup comes after the manifest is loaded, since image names resolve through
            // it.
            PixGame.Instance.SingleWhitePixelImage = GetImage("SingleWhitePixel");

            DefaultFont = GetFont("04b25-3");

            // Actors later play these sounds by the same strings, for example Kitten with "Meow1"
            // and Peabody with "DogHowl".
            AddSound("Step");
            AddSound("OpenDoor");
            AddSound("Click");
            AddSound("Ladder");
            AddSound("DefaultItem");
            AddSound("Static");
            AddSound("Meow1");
            AddSound("Meow2");
            AddSound("XmasCarol");
            AddSound("MenuSelect");
            AddSound("MenuMove");
            AddSound("MenuBack");
            AddSound("Thump");
            AddSound("OpenWindow");
            AddSound("LadderExtend");
            AddSound("Faucet");
            AddSound("GarageDoor");
            AddSound("Spark");
            AddSound("TimerRing");
            AddSound("TimerRingHigh");
            AddSound("GlassBreak");
            AddSound("SantaHoHoHo");
            AddSound("SantaCollapse");
            AddSound("DogHowl");
            AddSound("SleighBells");

            ConfigureInput();

            // The logo state is given "InGame" as the state to follow it.
            AddGameState("BrarafenLogo", new BrarafenLogoState("InGame", PixGame.PixelScale));

            AddGameState("InGame", new InGame());
            AddGameState("PauseMenu",
                new PauseMenuState(null, false, true) { HowToPlayIntroText = "It is so noisy! You need to quiet things down." });

            if (ShowLogo)
                SetGameState("BrarafenLogo");
            else
                SetGameState("InGame");
        }

        public void StartGame()
        {
        }

        public override void ShowPauseMenu()
        {
            // Pause requests are ignored until InGame reports that the game has started.
            if (!InGame.Instance.GameStarted)
                return;

            base.ShowPauseMenu();
        }
    }
}
