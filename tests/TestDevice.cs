using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The in-process device: one data folder for the whole test run.
    /// </summary>
    static class TestDevice
    {
        static readonly string dataFolder = CreateDataFolder();

        static string CreateDataFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "device-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", folder);
            return folder;
        }

        public static string UseDataFolder() => dataFolder;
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
