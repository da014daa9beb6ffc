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

        readonly List<string> folders = new List<string>();
        readonly string certificate = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N") + ".pem");

        public DeviceRun(string serverArgs = "")
        {
            server = new Output(Start("Server.dll", $"--port 0 --cert {certificate} {serverArgs}", new Dictionary<string, string>()));
            Port = int.Parse(WaitForServer("listening on 127.0.0.1:").Split(':').Last());
        }

        /// <summary>
        /// The device's data folder; a new device gets a new one.
        /// </summary>
        public string DataFolder { get; private set; }

        public int Port { get; }

        /// <summary>
        /// Starts the device, or starts it again on the same data folder unless it is a new device.
        /// </summary>
        public DeviceRun Launch(string launchUri = "", bool newDevice = false)
        {
            device?.Stop();
            if (DataFolder == null || newDevice)
            {
                DataFolder = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
                folders.Add(DataFolder);
            }
            var proxy = $"http://127.0.0.1:{Port}";
            device = new Output(Start("Device.dll", launchUri, new Dictionary<string, string>
            {
                ["DEVICE_DATA_DIR"] = DataFolder,
                ["http_proxy"] = proxy,
                ["https_proxy"] = proxy,
                ["SSL_CERT_FILE"] = certificate,
            }));
            deviceLine = 0;
            return this;
        }

        public void Send(string command) => device.Process.StandardInput.WriteLine(command);

        public void Quit()
        {
            Send("quit");
            device.Process.WaitForExit();
        }

        /// <summary>
        /// Later waits look only at what is shown from now on.
        /// </summary>
        public void Skip()
        {
            deviceLine = device.Copy().Count;
            serverLine = server.Copy().Count;
        }

        /// <summary>
        /// Waits for the next device line, after the last one waited for, that contains the text.
        /// </summary>
        public string WaitFor(string text) => device.WaitFor(text, ref deviceLine);

        public string WaitForServer(string text) => server.WaitFor(text, ref serverLine);

        /// <summary>
        /// Waits until a file in the device's data folder holds the text, and returns the file.
        /// </summary>
        public string WaitForFile(string path, string text)
        {
            path = Path.Combine(DataFolder, path);
            for (var i = 0; i < 100 && !(File.Exists(path) && File.ReadAllText(path).Contains(text)); i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllText(path);
        }

        /// <summary>
        /// The device lines shown so far after the last one waited for.
        /// </summary>
        public IEnumerable<string> Since() => device.Copy().Skip(deviceLine);

        /// <summary>
        /// Every line the device has shown since it started.
        /// </summary>
        public IEnumerable<string> Shown => device.Copy();

        public IEnumerable<string> ServerLines => server.Copy();

        public bool HasExited(int milliseconds) => device.Process.WaitForExit(milliseconds);

        public void Dispose()
        {
            device?.Stop();
            server.Stop();
            File.Delete(certificate);
            foreach (var folder in folders.Where(Directory.Exists))
            {
                Directory.Delete(folder, true);
            }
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

            public List<string> Copy()
            {
                lock (Lines)
                {
                    return Lines.ToList();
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
