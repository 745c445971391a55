using AdventureLib;
using PixelEngine;

namespace AloneXmas
{
    /// <summary>
    /// Dad works at the furnace (to his left), turning to the room now and then. Once his wrench
    /// is back in the toolbox he fixes the furnace.
    /// </summary>
    public class Dad : Speaker
    {
        private float turnSeconds = 4f;
        private bool fixing;

        public bool WorkingLeft { get; private set; } = true;
        public bool HaveWrench { get; set; }

        public Dad()
        {
            Animation = new PixAnimation("Dad");
            Animation.AddSequence("WorkLeft", new int[] { 0, 1 }, 2f, true);
            Animation.AddSequence("StandLeft", new int[] { 0 });
            Animation.AddSequenceMirrorX("StandRight", "StandLeft");
            Depth = 0.2f;
            Name = "Dad";
            LookAtString = "Dad is trying to\nfix the furnace.";
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            if (HaveWrench)
            {
                if (!fixing)
                {
                    fixing = true;
                    WorkingLeft = true;
                    Animation.PlaySequence("WorkLeft");
                    SayText("There's my wrench!", 2f, () =>
                    {
                        Furnace.Instance.Running = true;
                        LookAtString = "Dad fixed the furnace!";
                        SayText("That should warm\nthings up.", 2f);
                    });
                }
                return;
            }
            turnSeconds -= secondsElapsed;
            if (turnSeconds <= 0)
            {
                // Works for 4 seconds, then looks round at the room for 2.5.
                WorkingLeft = !WorkingLeft;
                turnSeconds = WorkingLeft ? 4f : 2.5f;
                Animation.PlaySequence(WorkingLeft ? "WorkLeft" : "StandRight");
            }
        }
    }
}
