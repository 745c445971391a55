/*
 * Creates and starts a SoundEffectInstance, looping or not. If there is no effect, or if creating
 * or playing it throws, the handle stays null and Stop and SetVolume do nothing.
 */
using System;
using Microsoft.Xna.Framework.Audio;

namespace PixelEngine
{
    /// <summary>
    /// Handle of a started sound. Without an audio device it does nothing.
    /// </summary>
    public class PixSoundInstance
    {
        private SoundEffectInstance instance;

        public PixSoundInstance(SoundEffect effect, bool loop)
        {
            try
            {
                if (effect != null)
                {
                    instance = effect.CreateInstance();
                    instance.IsLooped = loop;
                    instance.Play();
                }
            }
            catch (Exception)
            {
                // Leaves the handle null so later calls skip it instead of using a half-started
                // instance.
                instance = null;
            }
        }

        public void Stop()
        {
            if (instance != null)
            {
                instance.Stop();
            }
        }

        public void SetVolume(float volume)
        {
            if (instance != null)
            {
                // The volume goes through PixUtil.Clamp with the bounds 0 and 1 before it is set.
                instance.Volume = PixUtil.Clamp(volume, 0f, 1f);
            }
        }
    }
}
