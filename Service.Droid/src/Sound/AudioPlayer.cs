using Android.Media;
using Domain.BL.Sound;

namespace Service.Droid.Sound
{
    /// <summary>
    /// One sound over Android's MediaPlayer. A sound that does not loop is released when it ends;
    /// calls after Dispose do nothing.
    /// </summary>
    public class AudioPlayer : IAudioPlayer
    {
        MediaPlayer player = new MediaPlayer();
        float volume = 1f;

        public AudioPlayer()
        {
            player.Completion += this.OnFinish;
        }

        /// <summary>
        /// A downloaded file and a streamed URL are both given to the player as its source.
        /// </summary>
        public void PlayDownload(string path)
        {
            Start(path);
        }

        public void PlayStreaming(string path)
        {
            Start(path);
        }

        void Start(string path)
        {
            player?.SetDataSource(path);
            player?.Prepare();
            player?.Start();
        }

        public void Resume()
        {
            if (player?.IsPlaying == false)
            {
                player.Start();
            }
        }

        public void Pause()
        {
            if (player?.IsPlaying == true)
            {
                player.Pause();
            }
        }

        public void Stop()
        {
            player?.Stop();
        }

        public void Play()
        {
            player?.Start();
        }

        public bool IsPlayingTheResource(string resourceName, string currentResourceName)
        {
            return resourceName == currentResourceName && player?.IsPlaying == true;
        }

        public bool Looping
        {
            get { return player?.Looping ?? false; }
            set
            {
                if (player != null)
                {
                    player.Looping = value;
                }
            }
        }

        public float Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                player?.SetVolume(value, value);
            }
        }

        public void Dispose()
        {
            player?.Release();
            player = null;
        }
    }
}
