/*
 * Keeps one text object as a speech bubble, shown above the speaker for a set number of seconds
 * and then removed. An optional callback runs when the time runs out. SayText first runs any
 * callback still pending, then sets the new text, timer and callback. Update moves the bubble with
 * the speaker each frame and counts the timer down. Every SayText, even a silent one, resets the
 * room's SecondsSinceLastSpeech.
 */
using System;
using PixelEngine;

namespace AdventureLib
{
    /// <summary>
    /// Says lines in a speech bubble above itself. A new line replaces the current one; the
    /// replaced line's callback still runs first, so scripted chains always finish.
    /// </summary>
    public class Speaker : InteractableEntity
    {
        private PixText bubble = new PixText() { Depth = 0.02f };
        private float speechSeconds;
        private Action onSpeechComplete;

        public virtual bool CanSpeak()
        {
            return true;
        }

        public void SayText(string text)
        {
            SayText(text, 2f);
        }

        public void SayText(string text, float seconds)
        {
            SayText(text, seconds, null);
        }

        public void SayText(string text, float seconds, Action onComplete)
        {
            // This is a loop rather than a single check because a callback may itself call SayText
            // and leave a new callback pending. The whole chain runs before the new line takes
            // over.
            while (onSpeechComplete != null)
            {
                Action previous = onSpeechComplete;
                onSpeechComplete = null;
                previous();
            }
            speechSeconds = seconds;
            onSpeechComplete = onComplete;
            // When CanSpeak is false, the timer and callback still run, but the bubble is empty.
            bubble.Text = CanSpeak() ? text : "";
            if (Room != null)
            {
                Room.SecondsSinceLastSpeech = 0;
            }
            // The bubble joins the scene only while the speaker is in one; otherwise only the
            // text, timer and callback are set.
            if (Scene != null && Scene.Contains(this))
            {
                PlaceBubble();
                Scene.AddObject(bubble);
            }
        }

        public override void Update(float secondsElapsed)
        {
            base.Update(secondsElapsed);
            // A timer at or below zero means nothing is being said.
            if (speechSeconds <= 0)
            {
                return;
            }
            PlaceBubble();
            speechSeconds -= secondsElapsed;
            if (speechSeconds <= 0)
            {
                bubble.Text = "";
                if (Scene != null)
                {
                    Scene.RemoveObject(bubble);
                }
                // The callback is cleared before the call, so a callback that calls SayText cannot
                // run itself again.
                Action done = onSpeechComplete;
                onSpeechComplete = null;
                if (done != null)
                {
                    done();
                }
            }
        }

        public override void RemovedFromGame()
        {
            base.RemovedFromGame();
            if (Scene != null)
            {
                Scene.RemoveObject(bubble);
            }
        }

        private void PlaceBubble()
        {
            bubble.X = MidX - bubble.Width / 2;
            // The bubble is centred over the speaker, with its bottom one art pixel above the
            // speaker's top.
            bubble.Y = Y - bubble.Height - PixGame.PixelScale;
        }
    }
}
