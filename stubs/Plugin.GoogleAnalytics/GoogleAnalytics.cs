// Stand-in for the Plugin.GoogleAnalytics NuGet package (not served here): keeps the tracker's
// configuration and prints and keeps each hit it is sent, with the tracking id it goes to.
using System;
using System.Collections.Generic;

namespace Plugin.GoogleAnalytics
{
    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public TrackerConfig Config { get; } = new TrackerConfig();
        public Tracker Tracker { get; private set; } = new Tracker(null);

        public void InitTracker()
        {
            Tracker = new Tracker(Config);
            Console.WriteLine($"[analytics] tracker {Config.TrackingId} for {Config.AppName} {Config.AppVersion} ({Config.AppId})");
        }
    }

    public class TrackerConfig
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
    }

    public class Tracker
    {
        private readonly TrackerConfig _config;

        public Tracker(TrackerConfig config)
        {
            _config = config;
        }

        public List<string> Hits { get; } = new List<string>();

        public void SendView(string screenName) => Send($"view {screenName}");

        public void SendEvent(string category, string action, string label) => Send($"event {category}/{action}/{label}");

        public void SendException(Exception exception, bool isFatal) => Send($"exception {exception.GetType().Name}: {exception.Message} (fatal: {isFatal})");

        /// <summary>
        /// Hits stay in the console and in Hits; unlike the real plugin, nothing goes out to Google
        /// Analytics.
        /// </summary>
        private void Send(string hit)
        {
            hit = $"{_config?.TrackingId ?? "no tracker"} {hit}";
            Hits.Add(hit);
            Console.WriteLine("[analytics] " + hit);
        }
    }
}
