using System;
using Microsoft.Xna.Framework.Audio;

namespace PixelEngine
{
    /// <summary>
    /// Handle of a started sound. Without an audio device it only keeps its state.
    /// </summary>
    public class PixSoundInstance
    {
        private SoundEffectInstance instance;

        public string Name { get; private set; }
        public bool Loop { get; private set; }
        public bool Playing { get; private set; }
        public float Volume { get; private set; }

        public PixSoundInstance(string name, SoundEffect effect, bool loop)
        {
            Name = name;
            Loop = loop;
            Playing = true;
            Volume = 1f;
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
                instance = null;
            }
        }

        public void Stop()
        {
            Playing = false;
            PixGame.Instance.PlayingSounds.Remove(this);
            if (instance != null)
            {
                instance.Stop();
            }
        }

        public void SetVolume(float volume)
        {
            Volume = Math.Clamp(volume, 0f, 1f);
            if (instance != null)
            {
                instance.Volume = Volume;
            }
        }
    }
}
