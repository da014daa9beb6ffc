// Stand-in for Mono.Android's Android.Media: the media player plays nothing. It prints start, pause,
// stop, release and volume, and a player that does not loop completes a second after it starts. The
// audio manager holds the ringer mode and broadcasts its changes.
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Views;
using Java.IO;

namespace Android.Media
{
    public class AudioManager : Java.Lang.Object
    {
        public const string RingerModeChangedAction = "android.media.RINGER_MODE_CHANGED";
        public const string ExtraRingerMode = "android.media.EXTRA_RINGER_MODE";

        RingerMode ringerMode = RingerMode.Normal;

        public RingerMode RingerMode
        {
            get => ringerMode;
            set
            {
                if (value == ringerMode)
                {
                    return;
                }
                ringerMode = value;
                Application.Context.SendBroadcast(new Intent(RingerModeChangedAction).PutExtra(ExtraRingerMode, (int)value));
            }
        }
    }

    public enum RingerMode
    {
        Silent = 0,
        Normal = 2,
    }

    public class MediaPlayer : Java.Lang.Object
    {
        string source;
        bool video;
        bool playing;
        int runs;

        public event EventHandler Completion;

        public bool Looping { get; set; }

        /// <summary>
        /// Always 0 here; Android reports the playback position in milliseconds.
        /// </summary>
        public virtual int CurrentPosition => 0;

        /// <summary>
        /// One second for every source here, while Android gives the media's own length.
        /// </summary>
        public virtual int Duration => 1000;

        public virtual bool IsPlaying => playing;

        public void SetDataSource(string path) => source = path;

        public void SetDataSource(FileDescriptor fd, long offset, long length) => source = fd.Name;

        public void SetDisplay(ISurfaceHolder sh) => video = true;

        public void SetVolume(float leftVolume, float rightVolume) => Print($"volume {leftVolume:0.###}");

        public void Prepare()
        {
        }

        public void Start()
        {
            playing = true;
            var run = ++runs;
            Print("start");
            if (Looping)
            {
                return;
            }
            var context = SynchronizationContext.Current;
            Task.Delay(Duration).ContinueWith(_ => StandIn.Post(context, () =>
            {
                if (run != runs || !playing)
                {
                    return;
                }
                playing = false;
                Completion?.Invoke(this, EventArgs.Empty);
            }));
        }

        public void Pause() => Halt("pause");

        public void Stop() => Halt("stop");

        public void Release() => Halt("release");

        void Halt(string what)
        {
            playing = false;
            runs++;
            Print(what);
        }

        void Print(string what) => System.Console.WriteLine($"[{(video ? "video" : "media")}] {what} {source}");
    }
}
