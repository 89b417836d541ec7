/*
 * Decides whether a newer version is published by downloading the package's store page, pulling
 * the version number out of its HTML and comparing it with the installed versionName. Any failure
 * of the download, the match or the parse yields false, so a missing network never prompts an
 * update.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Content;

namespace Calnotia.Droid.Helper
{
    /// <summary>
    /// Compares the installed version with the one the store page of the package publishes.
    /// </summary>
    public static class VersionHelper
    {
        private static readonly string StoreUrl =
            Environment.GetEnvironmentVariable("STORE_URL") ?? "https://play.google.com/store/apps/details?id=";

        public static async Task<bool> ShouldUpdate(Context context)
        {
            var installed = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) })
                {
                    var page = await client.GetStringAsync(StoreUrl + context.PackageName);
                    var match = Regex.Match(page, @"itemprop=""softwareVersion"">\s*([\d.]+)\s*<");
                    // Version compares its parts as numbers, so "1.2.10" counts as newer than
                    // "1.2.9".
                    return match.Success && Version.Parse(match.Groups[1].Value) > Version.Parse(installed);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
