using System;
using System.Diagnostics;
using System.IO;

namespace Caltatia.Tests
{
    /// <summary>
    /// Runs the app on the device stand-in, as the README's start command does, with its own data
    /// folder; returns all it printed.
    /// </summary>
    public class DeviceRun
    {
        /// <summary>
        /// xUnit makes a new test class instance for each test, so each test starts the app on a
        /// fresh data folder.
        /// </summary>
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "caltatia-" + Guid.NewGuid().ToString("N"));

        public string StoreUrl { get; set; } = "http://127.0.0.1:9/";
        public string ContactServiceUrl { get; set; } = "http://127.0.0.1:9/";

        public static ProcessStartInfo Program(string name, string arguments)
        {
            return new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, name + ".dll")}\" {arguments}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
        }

        public string Run(string commands, string arguments = "")
        {
            var start = Program("AndroidDevice", arguments);
            start.Environment["ANDROID_DATA"] = DataDir;
            start.Environment["STORE_URL"] = StoreUrl;
            start.Environment["CONTACT_SERVICE_URL"] = ContactServiceUrl;
            using (var process = Process.Start(start))
            {
                // The whole script goes in at once, one command a line, and quit is added so the
                // device's read loop ends; closing input also makes its next read return null.
                process.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}

namespace Caltatia.Tests
{
    /// <summary>
    /// The stand-in of the app's servers (stubs/Web), on a free port of 127.0.0.1.
    /// </summary>
    public sealed class WebRun : IDisposable
    {
        private readonly Process _process;

        public WebRun(string arguments = "")
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            Url = $"http://127.0.0.1:{((System.Net.IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            _process = Process.Start(DeviceRun.Program("Web", new Uri(Url).Port + " " + arguments));
            _process.StandardOutput.ReadLine();
        }

        public string Url { get; }

        /// <summary>Stops the stand-in; returns all it printed.</summary>
        public string Stop()
        {
            // The process is killed before its output is read, so ReadToEnd returns all it printed
            // up to then once the pipe closes.
            _process.Kill();
            return _process.StandardOutput.ReadToEnd();
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
            }
        }
    }
}
