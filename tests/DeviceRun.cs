using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Starts the program as the README's start command does: the stand-in server, then the device
    /// with the proxy and certificate settings. It reads what the device shows and sends the user's
    /// commands.
    /// </summary>
    sealed class DeviceRun : IDisposable
    {
        readonly Output server;
        Output device;
        int serverLine;
        int deviceLine;

        public DeviceRun(string serverArgs = "", string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataFolder);
            server = new Output(Start("Server.dll", $"--port 0 --cert {DataFolder}/server-cert.pem {serverArgs}", new Dictionary<string, string>()));
            Port = int.Parse(WaitForServer("listening on 127.0.0.1:").Split(':').Last());
        }

        public string DataFolder { get; }

        public int Port { get; }

        /// <summary>
        /// Starts (or starts again) the device on the same data folder.
        /// </summary>
        public DeviceRun Launch(string launchUri = "")
        {
            device?.Stop();
            var proxy = $"http://127.0.0.1:{Port}";
            device = new Output(Start("Device.dll", launchUri, new Dictionary<string, string>
            {
                ["DEVICE_DATA_DIR"] = DataFolder,
                ["http_proxy"] = proxy,
                ["https_proxy"] = proxy,
                ["SSL_CERT_FILE"] = $"{DataFolder}/server-cert.pem",
            }));
            deviceLine = 0;
            return this;
        }

        public void Send(string command) => device.Process.StandardInput.WriteLine(command);

        /// <summary>
        /// Waits for the next device line, after the last one waited for, that contains the text.
        /// </summary>
        public string WaitFor(string text) => device.WaitFor(text, ref deviceLine);

        public string WaitForServer(string text) => server.WaitFor(text, ref serverLine);

        /// <summary>
        /// The device lines shown so far after the last one waited for.
        /// </summary>
        public IEnumerable<string> Since() => device.Lines.Skip(deviceLine);

        public IEnumerable<string> ServerLines => server.Lines;

        public bool HasExited(int milliseconds) => device.Process.WaitForExit(milliseconds);

        public void Dispose()
        {
            device?.Stop();
            server.Stop();
        }

        static Process Start(string program, string arguments, Dictionary<string, string> environment)
        {
            var info = new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, program)} {arguments}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.Environment.Remove("no_proxy");
            foreach (var kv in environment)
            {
                info.Environment[kv.Key] = kv.Value;
            }
            return Process.Start(info);
        }

        class Output
        {
            public readonly Process Process;
            public readonly List<string> Lines = new List<string>();

            public Output(Process process)
            {
                Process = process;
                process.OutputDataReceived += (s, e) => Add(e.Data);
                process.ErrorDataReceived += (s, e) => Add(e.Data);
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
            }

            void Add(string line)
            {
                if (line == null)
                {
                    return;
                }
                lock (Lines)
                {
                    Lines.Add(line);
                    Monitor.PulseAll(Lines);
                }
            }

            public string WaitFor(string text, ref int from)
            {
                var until = DateTime.Now.AddSeconds(30);
                lock (Lines)
                {
                    while (true)
                    {
                        var index = Lines.FindIndex(from, l => l.Contains(text));
                        if (index >= 0)
                        {
                            from = index + 1;
                            return Lines[index];
                        }
                        if (DateTime.Now > until)
                        {
                            throw new TimeoutException($"No line with '{text}' in:\n{string.Join("\n", Lines.Skip(from))}");
                        }
                        Monitor.Wait(Lines, 200);
                    }
                }
            }

            public void Stop()
            {
                if (!Process.HasExited)
                {
                    Process.Kill();
                }
                Process.WaitForExit();
            }
        }
    }
}
