/*
 * Data for one ScriptedSequence step: its length, an optional start action and an optional finish
 * check.
 */
using System;

namespace PixelEngine
{
    public class SequenceStep
    {
        public float StepLengthSeconds { get; set; }
        public Action StartAction { get; set; }
        public FinishCheck FinishCheck { get; set; }
    }
}
