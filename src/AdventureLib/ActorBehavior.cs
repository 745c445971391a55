namespace AdventureLib
{
    /// <summary>
    /// One thing a BehavingActor can be busy with; at most one behaviour is active at a time.
    /// </summary>
    public class ActorBehavior
    {
        internal BehavingActor Actor { get; set; }
        internal bool Active { get; set; }

        internal virtual void Update(BehavingActor actor, float secondsElapsed)
        {
        }
    }
}
