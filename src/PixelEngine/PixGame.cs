/*
 * Holds the engine's shared state behind a static Instance that the constructor sets: game states,
 * cached content, sounds, the scene, input and the two graphics contexts. Each update reads input
 * first, then the user interface, then the current game state. Each draw, when a device is
 * present, draws the game state in a depth-sorted batch and then the user interface in a second
 * batch on top. Images and fonts load from ContentRoot on first request and are cached by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace PixelEngine
{
    /// <summary>
    /// Engine root: game states, the scene, content, sound and input. A PixGameHost runs it in a
    /// window; without one everything but drawing still works.
    /// </summary>
    public partial class PixGame
    {
        private Dictionary<string, PixGameState> gameStates = new Dictionary<string, PixGameState>();
        /// <summary>
        /// Manifest entries are keyed by image name. GetImage reads sizes and scale from here, and
        /// loaded images are cached, so the manifest must be loaded before an image it describes is
        /// first requested.
        /// </summary>
        private Dictionary<string, ImageInfo> manifest = new Dictionary<string, ImageInfo>();
        private Dictionary<string, PixImage> images = new Dictionary<string, PixImage>();
        private Dictionary<string, PixFont> fonts = new Dictionary<string, PixFont>();
        private Dictionary<string, SoundEffect> sounds = new Dictionary<string, SoundEffect>();

        public static PixGame Instance { get; private set; }
        /// <summary>
        /// The default number of screen pixels per art pixel for images without their own manifest
        /// scale.
        /// </summary>
        public static int PixelScale { get; set; } = 8;
        public static PixRandom Random { get; } = new PixRandom();
        public static PixInputManager InputManager { get; private set; }

        public int ScreenWidth { get; private set; }
        public int ScreenHeight { get; private set; }
        public PixScene Scene { get; private set; }
        public PixColor BackgroundColor { get; set; }
        public PixUserInterface UserInterface { get; private set; }
        public PixGraphicsContext GraphicsContext { get; private set; }
        public PixGraphicsContext UIGraphicsContext { get; private set; }
        public GraphicsDevice GraphicsDevice { get; internal set; }
        public SpriteBatch SpriteBatch { get; internal set; }
        public PixGameState CurrentGameState { get; private set; }
        public bool IsTrialMode { get { return !StoreStandIn.IsPaid; } }
        public bool ShowLogo { get { return true; } }
        public bool IsPaused { get; private set; }
        public bool ExitRequested { get; private set; }

        public PixImage SingleWhitePixelImage { get; set; }
        public PixFont DefaultFont { get; set; }
        public string DefaultFontPath { get; set; }
        public string DefaultImagePath { get; set; }
        public string DefaultSoundPath { get; set; }
        public bool RequireReadableImages { get; set; }
        public string ContentRoot { get; set; }

        public PixGame(int width, int height)
        {
            // The most recently constructed game becomes Instance, and PixEntity and other classes
            // reach the game through it.
            Instance = this;
            ScreenWidth = width;
            ScreenHeight = height;
            ContentRoot = Path.Combine(AppContext.BaseDirectory, "Content");
            DefaultFontPath = "Fonts";
            DefaultImagePath = "Textures";
            DefaultSoundPath = "Audio";
            BackgroundColor = PixColor.Black;
            Scene = new PixScene();
            InputManager = new PixInputManager();
            UserInterface = new PixUserInterface();
            GraphicsContext = new PixGraphicsContext(true);
            UIGraphicsContext = new PixGraphicsContext(false);
        }

        public virtual void Initialize()
        {
        }

        public virtual void LoadContent()
        {
        }

        public virtual void Update(float secondsElapsed)
        {
            // Input is updated first, so the user interface and the game state see this frame's
            // changes.
            InputManager.Update(secondsElapsed);
            UserInterface.Update(secondsElapsed);
            if (CurrentGameState != null)
            {
                CurrentGameState.Update(secondsElapsed);
            }
        }

        public virtual void Draw()
        {
            // Without a host there is no device, so drawing does nothing while Update still runs.
            if (GraphicsDevice == null)
            {
                return;
            }
            GraphicsDevice.Clear(BackgroundColor.ToXna());
            // BackToFront sorts world sprites by their depth, and PointClamp keeps scaled pixel
            // art sharp; the later Deferred UI batch draws in call order over the world.
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied, SamplerState.PointClamp);
            if (CurrentGameState != null)
            {
                CurrentGameState.Draw();
            }
            SpriteBatch.End();
            SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp);
            UserInterface.Draw();
            SpriteBatch.End();
        }

        public void Exit()
        {
            ExitRequested = true;
        }

        public object DeserializeXml(string path, Type type)
        {
            // The path is taken relative to ContentRoot.
            using (FileStream stream = File.OpenRead(Path.Combine(ContentRoot, path)))
            {
                return new XmlSerializer(type).Deserialize(stream);
            }
        }

        public void LoadImageManifest(ImageManifest imageManifest)
        {
            foreach (ImageInfo info in imageManifest.Images)
            {
                // A later entry with the same name replaces an earlier one.
                manifest[info.Name] = info;
            }
        }

        public PixImage GetImage(string name)
        {
            PixImage image;
            if (!images.TryGetValue(name, out image))
            {
                ImageInfo info;
                // An image with no manifest entry still loads, using PixelScale and sprite sizes
                // of 0.
                manifest.TryGetValue(name, out info);
                image = PixImage.FromFile(Path.Combine(ContentRoot, DefaultImagePath, name + ".png"),
                    info != null && info.Scale > 0 ? info.Scale : PixelScale,
                    info != null ? info.SpriteWidth : 0, info != null ? info.SpriteHeight : 0);
                // The image is cached under its name, so later changes to the manifest or to
                // PixelScale do not affect images already loaded.
                images[name] = image;
            }
            return image;
        }

        public PixFont GetFont(string name)
        {
            PixFont font;
            if (!fonts.TryGetValue(name, out font))
            {
                // Fonts load at scale 1 with no sprite size, whatever PixelScale is.
                font = new PixFont(PixImage.FromFile(Path.Combine(ContentRoot, DefaultFontPath, name + ".png"), 1, 0, 0));
                fonts[name] = font;
            }
            return font;
        }

        public void AddSound(string name)
        {
            SoundEffect effect = null;
            // Sound is only loaded when a host runs the game; headless, sounds are tracked but silent.
            if (GraphicsDevice != null)
            {
                try
                {
                    effect = SoundEffect.FromFile(Path.Combine(ContentRoot, DefaultSoundPath, name + ".wav"));
                }
                catch (Exception)
                {
                    // A failed load stores null, so the name is known but plays silently.
                    effect = null;
                }
            }
            sounds[name] = effect;
        }

        public void PlaySound(string name)
        {
            PlaySound(name, 1.0f);
        }

        public void PlaySound(string name, float volume)
        {
            SoundEffect effect;
            // Unknown names, null effects and zero or negative volumes are skipped, and volumes
            // above 1 are capped at 1.
            if (volume > 0 && sounds.TryGetValue(name, out effect) && effect != null)
            {
                try
                {
                    effect.Play(Math.Min(volume, 1.0f), 0, 0);
                }
                catch (Exception)
                {
                }
            }
        }

        public PixSoundInstance StartSound(string name, bool loop)
        {
            SoundEffect effect;
            sounds.TryGetValue(name, out effect);
            // An unknown name passes a null effect to the new instance.
            return new PixSoundInstance(effect, loop);
        }

        public void AddGameState(string name, PixGameState state)
        {
            // A new state replaces any state already registered under the same name.
            gameStates[name] = state;
        }

        public void SetGameState(string name)
        {
            SetGameState(name, true);
        }

        public void SetGameState(string name, bool start)
        {
            PixGameState old = CurrentGameState;
            // An unregistered name throws here, before the old state is stopped.
            CurrentGameState = gameStates[name];
            if (old != null)
            {
                old.Stop();
            }
            // The user interface is flagged for a layout pass after every switch.
            UserInterface.NeedLayoutUpdate = true;
            // Passing false switches states without calling Start.
            if (start)
            {
                CurrentGameState.Start();
            }
        }

        public void AddObject(PixObject obj)
        {
            Scene.AddObject(obj);
        }

        public void RemoveObject(PixObject obj)
        {
            Scene.RemoveObject(obj);
        }

        public void RemoveAllObjectsExcept(PixObject keep)
        {
            // Iterates a snapshot, so removals do not change the collection being enumerated.
            foreach (PixObject obj in Scene.Objects.ToArray())
            {
                if (obj != keep)
                {
                    Scene.RemoveObject(obj);
                }
            }
        }

        public void PauseGame()
        {
            // Only sets the flag; Update in this class does not read it.
            IsPaused = true;
        }

        public void ResumeGame()
        {
            IsPaused = false;
        }
    }
}
