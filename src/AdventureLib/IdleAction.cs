using System;

namespace AdventureLib
{
    /// <summary>
    /// One weighted choice of an IdleBehavior; SecondsBetween is the wait after it runs.
    /// </summary>
    public class IdleAction
    {
        public float IdleChanceWeight { get; set; }
        public float SecondsBetween { get; set; }
        public Action Action { get; set; }
    }
}
