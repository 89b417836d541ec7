/*
 * Sets up the Xamarin.Forms application with a landing page inside a navigation stack and logs a
 * "LandingView" screen view to Google Analytics; the static MasterDetailPage, once assigned, hosts
 * the pages opened by NavigateToPage.
 */
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using Caltatia.Common.Views.Xaml;

namespace Caltatia.Common
{
    public class App : Application
    {
        public const bool IsTesting = false;

        public static MasterDetailPage MasterDetailPage;
        public static NavigationPage NavigationPage;

        public App()
        {
            GoogleAnalytics.Current.Tracker.SendView("LandingView");

            var landingView = new LandingView();
            // The landing page is marked to hide the bar before it is wrapped, so the root page
            // shows without a navigation bar.
            NavigationPage.SetHasNavigationBar(landingView, false);
            NavigationPage = new NavigationPage(landingView);
            MainPage = NavigationPage;
        }

        /// <summary>
        /// MasterDetailPage must be assigned before this is called, or the Detail assignment
        /// throws; each call replaces the detail with a fresh navigation stack and closes the
        /// master pane.
        /// </summary>
        static void NavigateToPage(Page page)
        {
            MasterDetailPage.Detail = new NavigationPage(page)
                {
                    BarTextColor = Color.White
                };
            MasterDetailPage.IsPresented = false;
        }

        public static void NavigateToPage<T>() where T : Page, new()
        {
            NavigateToPage(new T());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
