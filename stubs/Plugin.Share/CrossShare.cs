// Stand-in for the Xam.Plugin.Share NuGet package (Plugin.Share, not served here): prints and
// keeps each link it is asked to share, as the phone's share sheet would receive it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static Share Current { get; } = new Share();
    }

    public class Share
    {
        public List<string> SharedLinks { get; } = new List<string>();

        public Task<bool> ShareLink(string url)
        {
            SharedLinks.Add(url);
            Console.WriteLine("[share] link " + url);
            return Task.FromResult(true);
        }
    }
}
