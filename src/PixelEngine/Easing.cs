/*
 * Maps a 0-to-1 progress value through ease-in, ease-out or ease-in-out curves of the Step,
 * Linear, Sine and power-2-to-5 kinds. The public Ease overloads choose a direction and delegate
 * to EaseIn, EaseOut or EaseInOut, which dispatch to the private Sine and Power helpers.
 */
using System;

namespace PixelEngine
{
    /// <summary>
    /// A class of static utility methods that allows for easing normalized values between 0 and 1.
    /// Most of these methods assume start values of 0 and end values of 1.
    /// </summary>
    public static class Easing
    {
        /// <summary>
        /// A positive acceleration selects the ease-in curve and a negative one the ease-out curve;
        /// its absolute value is the Lerp weight between the linear step and that curve, and 0
        /// returns the step unchanged.
        /// </summary>
        public static float Ease(float linearStep, float acceleration, EasingFunction type)
        {
            float output;
            if (acceleration > 0) output = EaseIn(linearStep, type);
            else if(acceleration < 0) output = EaseOut(linearStep, type);
            else output = linearStep;

            return PixUtil.Lerp(linearStep, output, Math.Abs(acceleration));
        }

        public static float Ease(float linearStep, EasingFunction type, EasingType easeInOut)
        {
            // Any EasingType not listed returns the input unchanged, whereas EaseIn, EaseOut and
            // EaseInOut throw for an unlisted EasingFunction.
            switch(easeInOut)
            {
                case EasingType.EaseInOut:
                    return EaseInOut(linearStep, type);
                case EasingType.EaseIn:
                    return EaseIn(linearStep, type);
                case EasingType.EaseOut:
                    return EaseOut(linearStep, type);
                default:
                    return linearStep;
            }
        }

        public static float EaseIn(float linearStep, EasingFunction type)
        {
            switch (type)
            {
                case EasingFunction.Step:
                    // Step jumps from 0 to 1 at 0.5 in all three directions.
                    return linearStep < 0.5 ? 0 : 1;
                case EasingFunction.Linear:
                    return linearStep;
                case EasingFunction.Sine:
                    return Easing.Sine.EaseIn(linearStep);
                case EasingFunction.Quadratic:
                    return Easing.Power.EaseIn(linearStep, 2);
                case EasingFunction.Cubic:
                    return Easing.Power.EaseIn(linearStep, 3);
                case EasingFunction.Quartic:
                    return Easing.Power.EaseIn(linearStep, 4);
                case EasingFunction.Quintic:
                    return Easing.Power.EaseIn(linearStep, 5);
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        public static float EaseOut(float linearStep, EasingFunction type)
        {
            switch (type)
            {
                case EasingFunction.Step:
                    return linearStep < 0.5 ? 0 : 1;
                case EasingFunction.Linear:
                    return linearStep;
                case EasingFunction.Sine:
                    return Easing.Sine.EaseOut(linearStep);
                case EasingFunction.Quadratic:
                    return Easing.Power.EaseOut(linearStep, 2);
                case EasingFunction.Cubic:
                    return Easing.Power.EaseOut(linearStep, 3);
                case EasingFunction.Quartic:
                    return Easing.Power.EaseOut(linearStep, 4);
                case EasingFunction.Quintic:
                    return Easing.Power.EaseOut(linearStep, 5);
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        public static float EaseInOut(float linearStep, EasingFunction easeInType, EasingFunction easeOutType)
        {
            // Each half uses its own type's in-out curve; Sine, Linear and the Power curves all
            // pass through 0.5 at the midpoint, so mixing them stays continuous there, while Step
            // jumps to 1.
            if (linearStep < 0.5)
            {
                return EaseInOut(linearStep, easeInType);
            }
            else
            {
                return EaseInOut(linearStep, easeOutType);
            }
        }

        public static float EaseInOut(float linearStep, EasingFunction type)
        {
            switch (type)
            {
                case EasingFunction.Step:
                    return linearStep < 0.5 ? 0 : 1;
                case EasingFunction.Linear:
                    return linearStep;
                case EasingFunction.Sine:
                    return Easing.Sine.EaseInOut(linearStep);
                case EasingFunction.Quadratic:
                    return Easing.Power.EaseInOut(linearStep, 2);
                case EasingFunction.Cubic:
                    return Easing.Power.EaseInOut(linearStep, 3);
                case EasingFunction.Quartic:
                    return Easing.Power.EaseInOut(linearStep, 4);
                case EasingFunction.Quintic:
                    return Easing.Power.EaseInOut(linearStep, 5);
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        public static float RampUpDown(float linearStep)
        {
            // Forms a triangle from 0 up to 1 at the midpoint and back down, e.g. 0.25 and 0.75
            // both give 0.5.
            return (linearStep < 0.5f ? linearStep : 1 - linearStep) * 2f;
        }

        private static class Sine
        {
            public static float EaseIn(double s)
            {
                // Equals 1 - cos(s·π/2): 0 at s = 0 and 1 at s = 1, rising slowly at the start.
                return ((float)Math.Sin(s * ((float)Math.PI / 2) - ((float)Math.PI / 2))+1);
            }

            public static float EaseOut(double s)
            {
                // A quarter sine: steep at s = 0 and flat as s reaches 1.
                return ((float)Math.Sin(s * ((float)Math.PI / 2)));
            }

            public static float EaseInOut(double s)
            {
                // Equals (1 - cos(s·π)) / 2, e.g. 0.5 gives 0.5.
                return ((float)(Math.Sin(s * (float)Math.PI - ((float)Math.PI / 2)) + 1)/2);
            }
        }

        private static class Power
        {
            public static float EaseIn(double s, int power)
            {
                return (float)Math.Pow(s, power);
            }

            public static float EaseOut(double s, int power)
            {
                // The sign makes both parities compute 1 - (1 - s)^power, e.g. power 2 and s 0.5
                // give 0.75.
                int sign = power % 2 == 0 ? -1 : 1;
                return (float)(sign * (Math.Pow(s -1, power) + sign));
            }

            public static float EaseInOut(double s, int power)
            {
                // s is doubled so the first half is the ease-in curve halved and the second half
                // mirrors it, e.g. power 2 and s 0.75 give 0.875.
                s *= 2;
                if (s < 1) return EaseIn(s, power)/2;
                int sign = power % 2 == 0 ? -1 : 1;
                return (float)(sign / 2.0 * (Math.Pow(s - 2, power) + sign * 2));
            }
        }
    }
}
