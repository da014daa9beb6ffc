using System;
using Xamarin.Forms;

namespace Xf.Controls.Media
{
    /// <summary>
    /// Forms side of the native video view; the renderer sets StartAction and StopAction and
    /// calls FinishedPlay at the end. A start asked for before the renderer binds runs once it
    /// binds.
    /// </summary>
    public class VideoView : View
    {
        Action startAction;
        bool isStartPending;

        public string FileSource { get; set; }

        public bool IsControllerHidden { get; set; }

        public bool IsPlayFromWebView { get; set; }

        public Action FinishedPlay { get; set; }

        public Action StartAction
        {
            get { return startAction; }
            set
            {
                startAction = value;
                if (isStartPending)
                {
                    isStartPending = false;
                    // Posted so the renderer finishes binding its native view first.
                    Device.BeginInvokeOnMainThread(value);
                }
            }
        }

        public Action StopAction { get; set; }

        public void Start()
        {
            isStartPending = startAction == null;
            startAction?.Invoke();
        }

        public void Stop() => StopAction?.Invoke();
    }
}
