/*
 * Carries out the device actions of IDeviceApi on Android by building a URI for each action and
 * handing it, with an intent action, to Start, which launches whatever app claims it. Package
 * name, package manager and version sit in static fields that SetAppId fills, so it must run
 * before Version or the parameterless RateApp give anything but null. The assembly attribute
 * registers the class with the Forms DependencyService.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Calnotia.Common.Interface;
using Calnotia.Droid.Helper;
using Xamarin.Forms;

[assembly: Dependency(typeof(AndroidDeviceApi))]

namespace Calnotia.Droid.Helper
{
    /// <summary>
    /// IDeviceApi on Android: each action starts the intent of the app that handles it.
    /// </summary>
    public class AndroidDeviceApi : IDeviceApi
    {
        private static string _packageName;
        private static PackageManager _packageManager;
        private static string _versionName;

        public static void SetAppId(string packageName, PackageManager packageManager, string versionName)
        {
            _packageName = packageName;
            _packageManager = packageManager;
            _versionName = versionName;
        }

        public string Version => _versionName;

        public void Phone(string phoneNumber)
        {
            Start(Intent.ActionDial, "tel:" + phoneNumber);
        }

        public void Text(string phoneNumber, string message)
        {
            // The message is escaped with Uri.EscapeDataString, as are the subject and body in
            // Mail, so spaces, '&' or '?' in them cannot break the query; the phone number and
            // recipient go in unescaped.
            Start(Intent.ActionSendto, "smsto:" + phoneNumber + "?body=" + Uri.EscapeDataString(message));
        }

        public void Mail(string recipient, string subject, string body, bool isHtml = false)
        {
            Start(Intent.ActionSendto, "mailto:" + recipient + "?subject=" + Uri.EscapeDataString(subject) + "&body=" + Uri.EscapeDataString(body));
        }

        public void Map(string title, string address)
        {
            Start(Intent.ActionView, "geo:0,0?q=" + Uri.EscapeDataString(address + " (" + title + ")"));
        }

        public bool CheckDeviceVersion(int major, int minor)
        {
            // Release is padded with ".0" so that a bare major such as "13" parses: "13.0" >= 12.1
            // is true, and a release like "13.1" becomes "13.1.0".
            return System.Version.Parse(Android.OS.Build.VERSION.Release + ".0") >= new System.Version(major, minor);
        }

        public void RateApp()
        {
            RateApp(_packageName);
        }

        public void RateApp(string packageName)
        {
            Start(Intent.ActionView, "market://details?id=" + packageName);
        }

        public void LikeFacebookPage(string pageUrl)
        {
            Start(Intent.ActionView, pageUrl);
        }

        public void ShareOnFacebook(string pageUrl)
        {
            Start(Intent.ActionView, "https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(pageUrl));
        }

        private static void Start(string action, string uri)
        {
            var intent = new Intent(action, Android.Net.Uri.Parse(uri));
            // On Android, NewTask is required when the context that starts the activity is not
            // itself an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Forms.Context.StartActivity(intent);
        }
    }
}
