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
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "caltatia-" + Guid.NewGuid().ToString("N"));

        public string Storeurl { get; set; } = "http://127.0.0.1:9/";
        public string ContactServiceUrl { get; set; } = "http://127.0.0.1:9/";

        public string Run(string commands, string arguments = "")
        {
            var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "AndroidDevice.dll")}\" {arguments}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.Environment["ANDROID_DATA"] = DataDir;
            start.Environment["STORE_URL"] = Storeurl;
            start.Environment["CONTACT_SERVICE_URL"] = ContactServiceUrl;
            using (var process = Process.Start(start))
            {
                process.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
                process.StandardInput.Close();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
