// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init and the platform services Forms runs on:
// a real ticker so animations finish, the main loop for main-thread work, and a browser launch that
// is printed. It also registers the renderers of [assembly: ExportRenderer] through Forms' Registrar.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static partial class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
            {
                return;
            }
            Device.PlatformServices = new PlatformServices(SynchronizationContext.Current);
            // The idiom is always Phone here, while Forms on Android chooses Tablet for large
            // screens.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// The dictionary is empty in this stub, while the Android provider fills it with the
            /// system styles such as TitleStyle.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class PlatformServices : IPlatformServices
        {
            readonly SynchronizationContext mainLoop;

            public PlatformServices(SynchronizationContext mainLoop)
            {
                this.mainLoop = mainLoop ?? new SynchronizationContext();
            }

            public bool IsInvokeRequired => SynchronizationContext.Current != mainLoop;

            /// <summary>
            /// Always Light here, while Forms on Android reads the device's night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => mainLoop.Post(_ => action(), null);

            public Ticker CreateTicker() => new LoopTicker(mainLoop);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

            /// <summary>
            /// Large gives 22 and every other size 14, whatever the element type, while Forms on
            /// Android gives each named size its own value.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size == NamedSize.Large ? 22 : 14;

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);

            public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();

            public void OpenUriAction(Uri uri) => Console.WriteLine($"[browser] {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => mainLoop.Post(__ =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }, null), null, interval, interval);
            }

            public void QuitApplication() => Environment.Exit(0);

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                // The size is the requested width and height, at least 0, not a measure of a
                // native view as Forms takes.
                return new SizeRequest(new Size(Math.Max(0, view.WidthRequest), Math.Max(0, view.HeightRequest)));
            }
        }

        /// <summary>
        /// The app's store for Forms' image cache: the cache folder under the device's data folder.
        /// </summary>
        class UserStore : IIsolatedStorageFile
        {
            readonly string root = global::Android.StandIn.DataPath("cache");

            string Full(string path) => Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        /// <summary>
        /// Sends the animation signals every 16 ms on the main loop.
        /// </summary>
        class LoopTicker : Ticker
        {
            readonly SynchronizationContext mainLoop;
            Timer timer;

            public LoopTicker(SynchronizationContext mainLoop)
            {
                this.mainLoop = mainLoop;
            }

            protected override void EnableTimer() => timer = new Timer(_ => mainLoop.Post(__ => SendSignals(), null), null, 16, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}
