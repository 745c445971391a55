using System;

namespace PixelEngine
{
    /// <summary>
    /// Named frame list; AnimationSpeed is in frames per second (0 holds the frame).
    /// </summary>
    public class PixAnimationSequence
    {
        public string Name { get; set; }
        public int[] Frames { get; set; }
        public float AnimationSpeed { get; set; }
        public bool Loop { get; set; }
        public bool MirrorX { get; set; }
        public Action StepAction { get; set; }

        public PixAnimationSequence Clone()
        {
            return (PixAnimationSequence)MemberwiseClone();
        }
    }
}
