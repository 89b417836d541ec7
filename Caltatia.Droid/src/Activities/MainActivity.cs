/*
 * Starts the app and keeps it reporting crashes and offering updates. OnCreate attaches a crash
 * handler, records itself in AppConfig, initialises Xamarin.Forms, analytics and the Facebook SDK,
 * loads the shared App, then starts an update check in the background. InitializeDependencyFactory
 * sets up the analytics tracker that the crash handler later uses. The update check runs off the
 * UI thread and, when a newer version is reported, shows a dialog on the UI thread that offers to
 * open the store page.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Caltatia.Common;
using Calnotia.Droid.Helper;
using Plugin.GoogleAnalytics;
using Xamarin.Facebook;
using Xamarin.Forms.Platform.Android;

namespace Caltatia.Droid.Activities
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/logo", Theme = "@android:style/Theme.Holo.Light")]
    public class MainActivity : FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Attached before base.OnCreate so that exceptions raised during the rest of start-up
            // are also reported.
            AndroidEnvironment.UnhandledExceptionRaiser += HandleAndroidException;
            base.OnCreate(bundle);
            // Must be set before CheckUpdate runs, because its dialog is built on
            // AppConfig.CurrentActivity.
            AppConfig.CurrentActivity = this;
            // Forms is initialised first, so the idiom that picks the tracking id is known.
            Xamarin.Forms.Forms.Init(this, bundle);
            InitializeDependencyFactory();
            FacebookSdk.SdkInitialize(this);
            LoadApplication(new App());
            // Runs the check on a pool thread so that network and version lookups do not delay the
            // first screen.
            Task.Factory.StartNew(CheckUpdate);
        }
        protected override void OnDestroy()
        {
            // The handler is static: a recreated activity attaches its own, so this one's goes.
            AndroidEnvironment.UnhandledExceptionRaiser -= HandleAndroidException;
            base.OnDestroy();
        }
        protected override void OnApplyThemeResource(Resources.Theme theme, int resid, bool first)
        {
            base.OnApplyThemeResource(theme, resid, first);
        }
        private void HandleAndroidException(object sender, RaiseThrowableEventArgs e)
        {
            // Marking the exception handled stops the runtime's default crash handling, so the app
            // keeps running after it is reported.
            e.Handled = true;

            // The second argument reports the exception as fatal.
            GoogleAnalytics.Current.Tracker.SendException(e.Exception, true);
        }

        private void InitializeDependencyFactory()
        {
            // Flags 0 asks only for basic package details; the manifest version name is used both
            // for the device API and for analytics.
            var info = PackageManager.GetPackageInfo(PackageName, 0);
            var versionName = info.VersionName;
            var context = ApplicationContext;
            AndroidDeviceApi.SetAppId(context.PackageName, PackageManager, versionName);
            GoogleAnalytics.Current.Config.TrackingId = Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Phone
                ? "UA-00000000-2"
                : "UA-00000000-5";
            GoogleAnalytics.Current.Config.AppId = "AppID";
            GoogleAnalytics.Current.Config.AppName = "Mes Revenus Kiné";
            GoogleAnalytics.Current.Config.AppVersion = versionName;
            // The tracker is created only after every setting above is assigned; the crash handler
            // relies on it existing.
            GoogleAnalytics.Current.InitTracker();
        }
        private async void CheckUpdate()
        {
            var connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
            var activeConnection = connectivityManager.ActiveNetworkInfo;
            // With no active or connected network, the check is skipped with no message.
            if ((activeConnection != null) && activeConnection.IsConnected)
            {
                var shouldUpdate = await VersionHelper.ShouldUpdate(ApplicationContext);

                var googlePlayUrl = "https://play.google.com/store/apps/details?id=" + ApplicationContext.PackageName;

                if (shouldUpdate)
                {
                    // Dialogs must be built and shown on the UI thread, and this method runs on a
                    // pool thread.
                    RunOnUiThread(() => new AlertDialog.Builder(AppConfig.CurrentActivity)
                                       .SetPositiveButton("Oui", (sender, args) =>
                                       {
                                           var uri = Android.Net.Uri.Parse(googlePlayUrl);
                                           var intent = new Intent(Intent.ActionView, uri);
                                           // ActionView with the store link hands it to whichever
                                           // app handles that URL.
                                           StartActivity(intent);
                                       })
                                       .SetNegativeButton("Non", (sender, args) =>
                                       {
                                       })
                                       .SetMessage("Voulez-vous mettre à jour maintenant?")
                                       .SetTitle("Nouvelle version")
                                       .Show());
                }
            }
        }
    }
}
