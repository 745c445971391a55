/*
 * Scrolls all credit lines as one text block from the bottom of the screen upward at ScrollSpeed
 * per second. Once the block is fully above the top, it optionally removes itself from the game,
 * calls FinishAction and is marked finished.
 */
using System;

namespace PixelEngine
{
    public class ScrollingCredits : PixObject
    {
        public float ScrollSpeed { get; set; }
        public Action FinishAction { get; set; }
        public bool Finished { get; private set; }
        public bool RemoveFromSceneOnFinish { get; set; }

        private PixText creditText;

        public float Depth
        {
            get { return creditText.Depth; }
            set { creditText.Depth = value; }
        }

        public string[] Credits
        {
            set
            {
                // Each line is followed by a newline, the last one included.
                creditText.Clear();
                foreach(string str in value)
                {
                    creditText.Append(str);
                    creditText.Append('\n');
                }
            }
        }

        public ScrollingCredits()
        {
            RemoveFromSceneOnFinish = true;
            creditText = new PixText();
            creditText.Depth = 0.1f;
            ScrollSpeed = PixGame.PixelScale * 5;
        }

        public override void AddedToGame()
        {
            base.AddedToGame();
            Finished = false;
            // Each add restarts the scroll at the bottom of the screen, 10% in from the left edge.
            creditText.X = PixGame.Instance.ScreenWidth * 0.1f;
            creditText.Y = PixGame.Instance.ScreenHeight;
        }


        public override void SetScene(PixScene scene)
        {
            base.SetScene(scene);
            creditText.SetScene(scene);
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);

            creditText.Y -= secondsElapsed * ScrollSpeed;
            // Finished guards this block so it runs once; the text keeps moving afterwards.
            if(!Finished && creditText.Y < -creditText.Height)
            {
                if(RemoveFromSceneOnFinish)
                {
                    PixGame.Instance.RemoveObject(this);
                }

                if(FinishAction != null)
                {
                    FinishAction();
                }
                Finished = true;
            }
        }

        public override void Draw()
        {
            base.Draw();
            creditText.Draw();
        }
    }
}
