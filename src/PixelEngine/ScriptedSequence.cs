namespace PixelEngine
{
    /// <summary>
    /// Runs its steps in order. A step ends when its FinishCheck returns true, else after
    /// StepLengthSeconds; a step with neither ends at once.
    /// </summary>
    public class ScriptedSequence
    {
        private int stepIndex;
        private float stepSeconds;

        public SequenceStep[] Steps { get; set; }
        public bool Finished { get; private set; }

        public void Start()
        {
            stepIndex = -1;
            Finished = false;
            NextStep();
        }

        public void Update(float secondsElapsed)
        {
            if (Finished || Steps == null)
            {
                return;
            }
            stepSeconds += secondsElapsed;
            SequenceStep step = Steps[stepIndex];
            bool done = step.FinishCheck != null ? step.FinishCheck(this) : stepSeconds >= step.StepLengthSeconds;
            if (done)
            {
                NextStep();
            }
        }

        private void NextStep()
        {
            stepIndex++;
            stepSeconds = 0;
            if (stepIndex >= Steps.Length)
            {
                Finished = true;
                return;
            }
            if (Steps[stepIndex].StartAction != null)
            {
                Steps[stepIndex].StartAction();
            }
        }
    }
}
