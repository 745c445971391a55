/*
 * Lets an actor do something while no other behaviour is active. It picks one IdleAction by weight
 * whenever the wait runs out. The first pick comes after one second, and each later wait is the
 * chosen action's SecondsBetween.
 */
using System.Collections.Generic;
using System.Linq;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Runs while no other behaviour is active: every so often picks one IdleAction by weight.
    /// </summary>
    public class IdleBehavior : ActorBehavior
    {
        private float waitSeconds = 1f;

        public List<IdleAction> IdleActions { get; set; } = new List<IdleAction>();

        internal override void Update(BehavingActor actor, float secondsElapsed)
        {
            waitSeconds -= secondsElapsed;
            // With no actions the wait is not reset, so this check repeats every update.
            if (waitSeconds > 0 || IdleActions.Count == 0)
            {
                return;
            }
            float pick = PixGame.Random.Next() * IdleActions.Sum(a => a.IdleChanceWeight);
            // Fallback when subtracting never drops pick below zero, for instance when every
            // weight is zero.
            IdleAction chosen = IdleActions.Last();
            foreach (IdleAction action in IdleActions)
            {
                // Weights 1 and 3 with pick 2.5: 2.5-1=1.5, then 1.5-3 is negative, so the second
                // wins.
                pick -= action.IdleChanceWeight;
                if (pick < 0)
                {
                    chosen = action;
                    break;
                }
            }
            waitSeconds = chosen.SecondsBetween;
            if (chosen.Action != null)
            {
                chosen.Action();
            }
        }
    }
}
