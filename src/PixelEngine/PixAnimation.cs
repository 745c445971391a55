/*
 * Plays frame sequences from one sprite sheet. Sequences are stored by name; PlaySequence picks
 * one and resets timing, and Update advances frames at the sequence's AnimationSpeed.
 * CurrentFrameRectangle maps the current index through the sequence's Frames list to a source
 * rectangle on the sheet. The frame size comes from the image's sprite size unless it is passed in
 * explicitly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    /// <summary>
    /// Frame animation over a sprite sheet; the first sequence added is the current one.
    /// </summary>
    public class PixAnimation
    {
        private Dictionary<string, PixAnimationSequence> sequences = new Dictionary<string, PixAnimationSequence>();
        /// <summary>
        /// Time built up toward the next frame step; it carries over between updates, so uneven
        /// frame times do not lose fractions.
        /// </summary>
        private float frameSeconds;

        public PixImage Image { get; private set; }
        public int FrameWidth { get; private set; }
        public int FrameHeight { get; private set; }
        public PixAnimationSequence CurrentSequence { get; private set; }
        public int CurrentFrame { get; private set; }

        public Rectangle CurrentFrameRectangle
        {
            get
            {
                // CurrentFrame indexes the sequence's Frames array, not the sheet; with no
                // sequence, sheet frame 0 is shown.
                int frame = CurrentSequence != null ? CurrentSequence.Frames[CurrentFrame] : 0;
                return GetFrameRectangle(Image, FrameWidth, FrameHeight, frame);
            }
        }

        public PixAnimation(string imageName)
            : this(PixGame.Instance.GetImage(imageName))
        {
        }

        private PixAnimation(PixImage image)
            : this(image, image.SpriteWidth, image.SpriteHeight)
        {
        }

        public PixAnimation(PixImage image, int frameWidth, int frameHeight)
        {
            Image = image;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
        }

        public void AddSequence(string name, int[] frames, float animationSpeed = 0f, bool loop = true, Action stepAction = null)
        {
            AddSequence(new PixAnimationSequence
            {
                Name = name,
                Frames = frames,
                AnimationSpeed = animationSpeed,
                Loop = loop,
                StepAction = stepAction
            });
        }

        public void AddSequence(PixAnimationSequence sequence)
        {
            // Adding an existing name replaces the stored sequence, but CurrentSequence still
            // refers to the old object if that one was playing.
            sequences[sequence.Name] = sequence;
            if (CurrentSequence == null)
            {
                CurrentSequence = sequence;
            }
        }

        public void AddSequenceMirrorX(string name, string sourceName)
        {
            PixAnimationSequence sequence = DuplicateSequence(sourceName);
            sequence.Name = name;
            // This toggles rather than sets, so mirroring an already mirrored sequence gives an
            // unmirrored one.
            sequence.MirrorX = !sequence.MirrorX;
            AddSequence(sequence);
        }

        public PixAnimationSequence DuplicateSequence(string name)
        {
            // MemberwiseClone is shallow, so the copy shares its Frames array and StepAction with
            // the source.
            return sequences[name].Clone();
        }

        public void PlaySequence(string name, float startTime = 0f, bool restart = false)
        {
            // Asking for the playing sequence again does nothing unless restart is set, so calling
            // it every update keeps the animation running.
            if (CurrentSequence != null && CurrentSequence.Name == name && !restart)
            {
                return;
            }
            CurrentSequence = sequences[name];
            CurrentFrame = 0;
            frameSeconds = 0;
            // startTime is fed through Update, so a sequence can start part way: 0.25 s at 8
            // frames per second starts on index 2, and StepAction runs for each of those steps.
            Update(startTime);
        }

        public void RandomizeFrame()
        {
            // Picks an index into the current sequence's Frames, so a current sequence must exist.
            CurrentFrame = PixGame.Random.Next(CurrentSequence.Frames.Length);
        }

        public void Update(float secondsElapsed)
        {
            PixAnimationSequence sequence = CurrentSequence;
            if (sequence == null || sequence.AnimationSpeed <= 0)
            {
                return;
            }
            frameSeconds += secondsElapsed;
            float perFrame = 1f / sequence.AnimationSpeed;
            // The loop steps several frames when a lot of time has passed: at speed 10 (0.1 s per
            // frame), 0.35 s steps three frames and keeps 0.05 s.
            while (frameSeconds >= perFrame)
            {
                frameSeconds -= perFrame;
                if (CurrentFrame < sequence.Frames.Length - 1)
                {
                    CurrentFrame++;
                }
                else if (sequence.Loop)
                {
                    CurrentFrame = 0;
                }
                else
                {
                    // A non-looping sequence stays on its last frame and drops its leftover time;
                    // StepAction does not run for this stop.
                    frameSeconds = 0;
                    return;
                }
                if (sequence.StepAction != null)
                {
                    sequence.StepAction();
                }
            }
        }

        /// <summary>
        /// Source rectangle of a frame, in the image's screen pixels; frames run left to right, then
        /// down.
        /// </summary>
        public static Rectangle GetFrameRectangle(PixImage image, int frameWidth, int frameHeight, int frame)
        {
            // Columns come from the sheet width, and Max keeps at least one column when a frame is
            // wider than the image: a 64-wide sheet with 16-wide frames has 4 columns, so frame 5
            // is at (16, 16).
            int columns = Math.Max(1, image.Width / frameWidth);
            return new Rectangle((frame % columns) * frameWidth, (frame / columns) * frameHeight, frameWidth, frameHeight);
        }
    }
}
