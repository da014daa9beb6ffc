using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Runtime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The in-process device: one data folder for the whole test run and, once started, the app's
    /// Application with its services, reaching the stand-in server as its proxy.
    /// </summary>
    static class TestDevice
    {
        static readonly string dataFolder = CreateDataFolder();
        static DeviceRun server;

        static string CreateDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "device-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", folder);
            return folder;
        }

        public static string UseDataFolder() => dataFolder;

        /// <summary>
        /// Runs the Application's OnCreate once, as Android does, with a Forms activity.
        /// </summary>
        public static void StartApp()
        {
            if (server != null)
            {
                return;
            }
            UseDataFolder();
            server = new DeviceRun();
            HttpClient.DefaultProxy = new WebProxy($"http://127.0.0.1:{server.Port}", true);
            new Service.Droid.App(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
            Xamarin.Forms.Forms.Init(new Xf.Droid.ActivityBase(), null);
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                server.Dispose();
                Directory.Delete(dataFolder, true);
            };
        }

        /// <summary>
        /// What the device prints while the action runs.
        /// </summary>
        public static async Task<string> Shown(Func<Task> action)
        {
            var output = Console.Out;
            var shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                await action();
                await Task.Delay(100);
            }
            finally
            {
                Console.SetOut(output);
            }
            return shown.ToString();
        }
    }

    /// <summary>
    /// A local HTTP listener that answers every request with a redirect to one location.
    /// </summary>
    sealed class LocalListener : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        LocalListener(Func<HttpListenerContext, Task> answer)
        {
            var port = new Random().Next(20000, 60000);
            Uri = new Uri($"http://127.0.0.1:{port}/app/api");
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    await answer(context);
                    context.Response.Close();
                }
            });
        }

        public Uri Uri { get; }

        public static LocalListener Redirect(string location) => new LocalListener(c =>
        {
            c.Response.StatusCode = 302;
            c.Response.RedirectLocation = location;
            return Task.CompletedTask;
        });

        public void Dispose() => listener.Close();
    }
}
