// The start: a stand-in for what Android does to run the app. It runs the main loop, creates the
// Application and the launcher activity with the launch intent, then reads the user's actions from
// standard input, one per line (see README).
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Service.Droid.Notification.Remote;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xf.Controls.Web;

namespace Device
{
    static class Program
    {
        static readonly MainLoop loop = new MainLoop();

        static void Main(string[] args)
        {
            loop.Post(_ =>
            {
                new Service.Droid.App(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
                var intent = args.Length > 0 ? new Intent(Intent.ActionView, Android.Net.Uri.Parse(args[0])) : new Intent();
                ActivityThread.Launch(new Xf.Droid.MainActivity(), intent);
            }, null);
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var command = line.Trim();
                    loop.Post(_ => Run(command), null);
                }
                loop.Post(_ => System.Environment.Exit(0), null);
            }) { IsBackground = true }.Start();
            loop.Run();
        }

        static void Run(string line)
        {
            var command = line.Split(' ', 2)[0];
            var argument = line.Length > command.Length ? line.Substring(command.Length + 1).Trim() : string.Empty;
            switch (command)
            {
                case "tap":
                    Tap(argument);
                    break;
                case "url":
                    var webView = Views(CurrentPage()).OfType<XWebView>().LastOrDefault();
                    ((Android.Webkit.WebView)Platform.GetRenderer(webView)?.View)?.Navigate(argument);
                    break;
                case "ok":
                case "yes":
                case "no":
                    if (!UserDialogs.Answer(command != "no"))
                    {
                        Console.WriteLine("[device] no dialog is open");
                    }
                    break;
                case "back":
                    ActivityThread.BackPressed();
                    break;
                case "sleep":
                    ActivityThread.Pause();
                    break;
                case "resume":
                    ActivityThread.Resume();
                    break;
                case "push":
                    var extras = new Bundle();
                    extras.PutString("message", argument);
                    // The sender is always "gcm" and the data holds only the message, while GCM
                    // passes the sender's id or topic.
                    new PushNotificationGcmListener().OnMessageReceived("gcm", extras);
                    break;
                case "alarm":
                    AlarmManager.FireAll();
                    break;
                case "silent":
                    var audio = (Android.Media.AudioManager)Android.App.Application.Context.GetSystemService(Context.AudioService);
                    audio.RingerMode = argument == "on" ? Android.Media.RingerMode.Silent : Android.Media.RingerMode.Normal;
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine($"[device] unknown command: {line}");
                    break;
            }
        }

        static Page CurrentPage()
        {
            var page = Xamarin.Forms.Application.Current?.MainPage;
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        /// <summary>
        /// The visible elements of the page, in drawing order.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Element> Views(Element element)
        {
            if (element == null || (element is VisualElement visual && !visual.IsVisible))
            {
                yield break;
            }
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList().SelectMany(Views))
            {
                yield return child;
            }
        }

        /// <summary>
        /// Taps the last drawn view whose image file, text or AutomationId is the name.
        /// </summary>
        static void Tap(string name)
        {
            var view = Views(CurrentPage()).OfType<View>().LastOrDefault(v => Names(v).Any(n => n == name || System.IO.Path.GetFileNameWithoutExtension(n) == name));
            if (view == null)
            {
                Console.WriteLine($"[device] nothing to tap: {name}");
                return;
            }
            Console.WriteLine($"[device] tap {name}");
            if (view is Button button)
            {
                ((IButtonController)button).SendClicked();
            }
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
            {
                tap.SendTapped(view);
            }
        }

        static System.Collections.Generic.IEnumerable<string> Names(View view)
        {
            if (view is Image image)
            {
                if (image.Source is FileImageSource file)
                {
                    yield return file.File;
                }
                if (image.Source is UriImageSource uri)
                {
                    yield return System.IO.Path.GetFileName(uri.Uri.AbsolutePath);
                }
            }
            if (view is Label label && label.Text != null)
            {
                yield return label.Text;
            }
            if (view is Button button && button.Text != null)
            {
                yield return button.Text;
            }
            if (view.AutomationId != null)
            {
                yield return view.AutomationId;
            }
        }
    }

    /// <summary>
    /// The main loop: one thread with a SynchronizationContext. An exception thrown by posted work goes
    /// to the app's unhandled exception handler, as on a phone.
    /// </summary>
    class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();

        /// <summary>
        /// Unlike the base SynchronizationContext, which runs posted work on the thread pool, work
        /// here waits for Run's single thread and runs in posting order.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Current == this)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public void Run()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    AndroidEnvironment.UnhandledException(e);
                }
            }
        }
    }
}
