// Stand-in for Mono.Android's Android.Widget video view and media controller. The video surface
// appears as soon as a callback is added; playback itself is the media player's.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public class VideoView : View
    {
        public VideoView(Context context) : base(context)
        {
        }

        public ISurfaceHolder Holder { get; } = new SurfaceHolder();

        public void StopPlayback()
        {
            Console.WriteLine("[video] stop");
        }

        class SurfaceHolder : ISurfaceHolder
        {
            public void AddCallback(ISurfaceHolderCallback callback) => callback.SurfaceCreated(this);

            public void RemoveCallback(ISurfaceHolderCallback callback)
            {
            }
        }
    }

    public class MediaController : View
    {
        public MediaController(Context context) : base(context)
        {
        }

        public bool IsShowing { get; private set; }

        public void SetMediaPlayer(IMediaPlayerControl player)
        {
        }

        public void SetAnchorView(View view)
        {
        }

        public void Show() => IsShowing = true;

        public void Hide() => IsShowing = false;

        public interface IMediaPlayerControl
        {
        }
    }
}
