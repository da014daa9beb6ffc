/*
 * Plays a video asset for the shared VideoView element by drawing a MediaPlayer onto the surface
 * of a native VideoView. The element gets a Start action, which registers the renderer as the
 * surface holder callback. SurfaceCreated then opens the asset named by FileSource, prepares a
 * player, optionally attaches a MediaController and starts playback. SurfaceDestroyed and the Stop
 * action both release the player. Resolver sleep pauses the player; resume either restarts it or
 * registers the callback again so that a new surface builds a new player.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Domain;
using Service.Droid;
using System;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xf.Controls.Media.VideoView), typeof(Xf.Droid.Controls.Media.VideoViewRenderer))]

namespace Xf.Droid.Controls.Media
{
    public class VideoViewRenderer : ViewRenderer<Xf.Controls.Media.VideoView, Android.Widget.VideoView>, ISurfaceHolderCallback
    {
        /// <summary>
        /// Set only after Prepare succeeds in SetPlayer and nulled by ReleasePlayer, so the
        /// null-conditional calls elsewhere do nothing while no video is loaded.
        /// </summary>
        MediaPlayerProvider player;

        /// <summary>
        /// Created once per renderer and reused, being pointed at each new player in turn.
        /// </summary>
        MediaController mc;
        VideoView videoView;
        /// <summary>
        /// True from SurfaceDestroyed until the next SurfaceCreated or SurfaceChanged. MovieResume
        /// uses it to choose between restarting and registering again, and the completion handler
        /// uses it to skip FinishedPlay.
        /// </summary>
        bool isSurfaceDestroyed;

        /// <summary>
        /// Copied from the element. When true, the status bar is hidden as a player is set up and
        /// shown again by the Stop action.
        /// </summary>
        bool isPlayFromWebView;

        public VideoViewRenderer()
        {
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {
            this.isSurfaceDestroyed = false;
        }

        /// <summary>
        /// The callback is removed so a later Start must register again; ReleasePlayer nulls the
        /// player so later calls become no-ops.
        /// </summary>
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            this.isSurfaceDestroyed = true;
            holder.RemoveCallback(this);
            this.mc?.Hide();
            ReleasePlayer();
        }

        /// <summary>
        /// A player is stopped only while it is playing, then released. The IsPlaying override
        /// returns false instead of throwing if the check fails.
        /// </summary>
        void ReleasePlayer()
        {
            if (player == null) { return; }

            if(player.IsPlaying)
            {
                player?.Stop();
            }
            player?.Release();
            player = null;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xf.Controls.Media.VideoView> e)
        {
            base.OnElementChanged(e);

            // Start only registers the callback, so playback begins once the surface exists rather
            // than when the element calls it.
            e.NewElement.StartAction = Start;
            e.NewElement.StopAction = () =>
            {
                if (mc != null)
                {
                    mc.Visibility = ViewStates.Gone;
                }
                Control?.StopPlayback();
                // The player drawing to the surface is the one that plays, so it is stopped and
                // released here.
                ReleasePlayer();
                Resolver.Resume -= MovieResume;
                Resolver.Sleep -= MovieSleep;
                if (isPlayFromWebView)
                {
                    App.Instance.ShowStatusBar?.Invoke();
                }
            };

            isPlayFromWebView = e.NewElement.IsPlayFromWebView;

            // Each call builds a new native VideoView and adds another subscription to the
            // Resolver lifecycle events, which only the Stop action removes.
            videoView = new VideoView(this.Context);
            SetNativeControl(videoView);

            Resolver.Resume += MovieResume;
            Resolver.Sleep += MovieSleep;

        }

        /// <summary>
        /// With a live surface the paused player simply continues. After the surface was destroyed
        /// the player is gone, so Start registers again and SurfaceCreated builds a new one.
        /// </summary>
        void MovieResume(object s, EventArgs e)
        {
            if (isSurfaceDestroyed == false)
            {
                player?.Start();
            }
            else
            {
                Start();
            }
        }

        /// <summary>
        /// Pauses, so MovieResume can start the same player again.
        /// </summary>
        void MovieSleep(object s, EventArgs e)
        {
            player?.Pause();
        }

        public void Start()
        {
            Control?.Holder?.AddCallback(this);
        }

        /// <summary>
        /// Passes StartOffset and Length because an asset's descriptor points into the package
        /// file. Prepare runs synchronously before the player is stored, so player is not assigned
        /// if preparing throws.
        /// </summary>
        void SetPlayer()
        {
            if (isPlayFromWebView)
            {
                App.Instance.HideStatusBar?.Invoke();
            }

            var provider = new MediaPlayerProvider();

            using (var fd = App.Instance.Assets.OpenFd(Element.FileSource))
            {
                if (fd == null)
                {
                    throw new Java.IO.FileNotFoundException(string.Format("file name: {0}", Element.FileSource));
                }
                provider.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
                provider.Prepare();
                player = provider;
            }

            if (!Element.IsControllerHidden)
            {
                this.AttachMediaController(provider);
            }
        }

        /// <summary>
        /// An existing controller is only rebound to the new player and shown, so the touch handler
        /// is subscribed once per renderer. Touching the view toggles the controller.
        /// </summary>
        void AttachMediaController(MediaPlayerProvider p)
        {
            if (mc != null)
            {
                mc.SetMediaPlayer(p);
                mc.Show();
                return;
            }

            mc = new MediaController(this.Context);
            mc.SetMediaPlayer(p);
            mc.SetAnchorView(this);
            mc.Enabled = true;
            mc.Show();
            this.Touch += (s, e) =>
            {
                if (mc == null) { return; }
                if (mc.IsShowing)
                {
                    mc?.Hide();
                }
                else
                {
                    mc?.Show();
                }
            };
        }


        /// <summary>
        /// Toggles the controller the same way as the touch handler.
        /// </summary>
        void Switch(object s, EventArgs e)
        {
            if (mc == null) { return; }
            if (mc.IsShowing)
            {
                mc?.Hide();
            }
            else
            {
                mc?.Show();
            }
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            isSurfaceDestroyed = false;

            this.SetPlayer();

            // Each new player gets its own Completion handler. A completion that comes after the
            // surface was destroyed is not reported to the element.
            player.Completion += (s, me) =>
            {
                if (isSurfaceDestroyed) { return; }
                Element?.FinishedPlay();
            };

            player.SetDisplay(holder);
            player.Start();
        }

        /// <summary>
        /// A MediaPlayer that also implements IMediaPlayerControl, so the MediaController can drive
        /// it directly. It reports zero buffering and allows pausing and seeking in both
        /// directions.
        /// </summary>
        public class MediaPlayerProvider : MediaPlayer, MediaController.IMediaPlayerControl
        {
            public MediaPlayerProvider() { }

            public int BufferPercentage
            {
                get
                {
                    return 0;
                }
            }

            public bool CanPause()
            {
                return true;
            }

            public bool CanSeekBackward()
            {
                return true;
            }

            public bool CanSeekForward()
            {
                return true;
            }

            /// <summary>
            /// The position, duration and playing-state overrides wrap the base getters: any
            /// exception goes to ErrorHandler and 0 or false is returned, so a controller polling
            /// the player gets a value instead.
            /// </summary>
            public override int CurrentPosition
            {
                get
                {
                    try
                    {
                        return base.CurrentPosition;
                    }
                    catch (Exception ex)
                    {
                        Domain.BL.Error.ErrorHandler.Handle(ex);
                        return 0;
                    }
                }
            }

            public override int Duration
            {
                get
                {
                    try
                    {
                        return base.Duration;
                    }
                    catch (Exception ex)
                    {
                        Domain.BL.Error.ErrorHandler.Handle(ex);
                        return 0;
                    }
                }
            }

            public override bool IsPlaying
            {
                get
                {
                    try
                    {
                        return base.IsPlaying;
                    }
                    catch (Exception ex)
                    {
                        Domain.BL.Error.ErrorHandler.Handle(ex);
                        return false;
                    }
                }
            }
        }
    }
}
