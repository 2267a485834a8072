// Stand-in for Unity's AudioClip and AudioSource (UnityEngine): no sound, the last clip played is recorded.
using UnityEngine;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float clipLength;

        // The host makes clips by name; the game only reads them.
        public AudioClip(string name, float length = 1f)
        {
            this.name = name;
            clipLength = length;
        }

        public float length
        {
            get { return clipLength; }
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip sourceClip;
        [SerializeField] private float sourceVolume = 1f;
        [SerializeField] private bool sourceMute;

        public AudioClip clip
        {
            get { return sourceClip; }
            set { sourceClip = value; }
        }

        public float volume
        {
            get { return sourceVolume; }
            set { sourceVolume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return sourceMute; }
            set { sourceMute = value; }
        }

        // Host-readable record: the last clip played and how many plays there were.
        public AudioClip LastPlayed { get; private set; }
        public int PlayCount { get; private set; }

        public void Play()
        {
            Record(sourceClip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Record(clip);
        }

        private void Record(AudioClip played)
        {
            if (played == null)
            {
                return;
            }
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            LastPlayed = played;
            PlayCount++;
        }
    }
}
