// Stand-in for Mono.Android's Android.Views: views, the window and surfaces. Nothing is drawn.
using System;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        protected View() : this(Xamarin.Forms.Forms.Context)
        {
        }

        public Context Context { get; }

        public ViewStates Visibility { get; set; }

        public bool Enabled { get; set; } = true;

        public event EventHandler Touch;
    }

    public enum ViewStates
    {
        Gone = 8,
    }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// Both methods do nothing here. Android applies the flags to the window, for example
        /// hiding the status bar for Fullscreen.
        /// </summary>
        public void AddFlags(WindowManagerFlags flags)
        {
        }

        public void ClearFlags(WindowManagerFlags flags)
        {
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        Fullscreen = 1024,
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);

        void RemoveCallback(ISurfaceHolderCallback callback);
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);

        void SurfaceCreated(ISurfaceHolder holder);

        void SurfaceDestroyed(ISurfaceHolder holder);
    }
}
