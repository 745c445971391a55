/*
 * Shows a list of credit strings one at a time, each fading in, holding, fading out and pausing
 * before the next. Update advances a per-phase timer through the In, Show, Out and Between states
 * and sets alpha, and Draw applies that alpha to the text color each frame. After the last
 * credit's pause it clears the text, marks itself finished, optionally removes itself from its
 * scene and calls FinishAction. Credits must hold at least one string before the object is added
 * to the game, since Reset shows the first entry.
 */
using System;
using Microsoft.Xna.Framework;

namespace PixelEngine
{
    public class FadeCredits : PixObject
    {
        private PixText creditText;
        /// <summary>
        /// Index of the credit being shown; reaching Credits.Length ends the sequence.
        /// </summary>
        private int position;
        /// <summary>
        /// Seconds spent in the current phase; it resets to 0 at each phase change, so time beyond
        /// a phase's length is dropped.
        /// </summary>
        private float secondsSoFar;
        private ECreditFadeState fadeState;
        private float alpha;

        public string[] Credits { get; set; }
        public float FadeInSeconds { get; set; }
        public float ShowSeconds { get; set; }
        public float FadeOutSeconds { get; set; }
        public float BetweenSeconds { get; set; }
        public bool Finished { get; private set; }
        public bool RemoveFromSceneOnFinish { get; set; }
        /// <summary>
        /// When true, each credit is recentred on screen as it is shown, overriding X and Y.
        /// </summary>
        public bool Centered { get; set; }
        public Action FinishAction { get; set; }

        public float Depth
        {
            get { return creditText.Depth; }
            set { creditText.Depth = value; }
        }

        public PixFont Font
        {
            set { creditText.Font = value; }
        }

        public PixColor TextColor
        {
            get { return creditText.Color; }
            set { creditText.Color = value; }
        }

        public float TextScale
        {
            get { return creditText.Scale; }
            set { creditText.Scale = value; }
        }

        public float X
        {
            get
            {
                return creditText.X;
            }

            set
            {
                creditText.X = value;
            }
        }

        public float Y
        {
            get
            {
                return creditText.Y;
            }

            set
            {
                creditText.Y = value;
            }
        }

        public FadeCredits()
        {
            creditText = new PixText();
            creditText.Depth = 0.1f;
            creditText.DrawAbsolute = true;
            // With these defaults each credit takes about 4 seconds: 1 second each to fade in,
            // show, fade out and wait.
            FadeInSeconds = 1.0f;
            ShowSeconds = 1.0f;
            FadeOutSeconds = 1.0f;
            BetweenSeconds = 1.0f;
        }

        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            creditText.SetScene(scene);
        }

        public override void AddedToGame()
        {
            base.AddedToGame();

            // Restarts the sequence from the first credit whenever the object is added.
            Reset();
        }

        public void Reset()
        {
            position = 0;
            secondsSoFar = 0;
            fadeState = ECreditFadeState.In;
            Finished = false;

            UpdateCredit();
        }

        public override void Update(float secondsElapsed)
        {
            if (Finished)
                return;

            secondsSoFar += secondsElapsed;

            switch (fadeState)
            {
                case ECreditFadeState.In:
                    if (secondsSoFar > FadeInSeconds)
                    {
                        alpha = 1.0f;
                        fadeState = ECreditFadeState.Show;
                        secondsSoFar = 0;
                    }
                    else
                    {
                        // Fades linearly, e.g. FadeInSeconds 2 at 0.5 seconds in gives alpha 0.25.
                        alpha = secondsSoFar / FadeInSeconds;
                    }
                    break;
                case ECreditFadeState.Show:
                    alpha = 1.0f;
                    if (secondsSoFar > ShowSeconds)
                    {
                        fadeState = ECreditFadeState.Out;
                        secondsSoFar = 0.0f;
                    }
                    break;
                case ECreditFadeState.Out:
                    if (secondsSoFar > FadeOutSeconds)
                    {
                        alpha = 0;
                        fadeState = ECreditFadeState.Between;
                        secondsSoFar = 0;
                    }
                    else
                    {
                        alpha = 1.0f - secondsSoFar / FadeOutSeconds;
                    }
                    break;
                case ECreditFadeState.Between:
                    alpha = 0;
                    if(secondsSoFar > BetweenSeconds)
                    {
                        fadeState = ECreditFadeState.In;
                        secondsSoFar = 0;
                        position++;
                        // Finished is set before removal and the callback, and Update returns
                        // early afterwards, so this block runs once.
                        if (position == Credits.Length)
                        {
                            creditText.Text = "";

                            Finished = true;
                            if(RemoveFromSceneOnFinish)
                            {
                                Scene.RemoveObject(this);
                            }

                            if(FinishAction != null)
                            {
                                FinishAction();
                            }
                        }
                        else
                        {
                            UpdateCredit();
                        }
                    }
                    break;
            }
        }

        private void UpdateCredit()
        {
            creditText.Text = Credits[position];
            if (Centered)
            {
                // Centring uses the text's measured size after the new string has been assigned.
                creditText.X = (PixGame.Instance.ScreenWidth - creditText.Width) / 2.0f;
                creditText.Y = (PixGame.Instance.ScreenHeight - creditText.Height) / 2.0f;
            }
        }

        public override void Draw()
        {
            // Keeps the text color's RGB and replaces its alpha each frame, so any alpha set
            // through TextColor is overwritten; e.g. alpha 0.5 gives byte 127.
            creditText.Color = new PixColor(creditText.Color.R, creditText.Color.G, creditText.Color.B, (byte)(alpha * 255.0f));
            creditText.Draw();
        }
    }
}
