/*
 * Starts the app through MainActivity, mostly via DeviceRun scripts. It checks the landing page,
 * the analytics set-up, the calculator and result screens, saved settings, and crash reporting
 * across a recreated activity. Typed figures are entered by field number. Calculer both shows the
 * results and writes settings.dat under DeviceRun's data directory, which the next run of the same
 * device reads back. One test builds ResultPage directly, so it sets the culture and initialises
 * Forms itself.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using AndroidDevice;
using Caltatia.Common.Models;
using Caltatia.Common.Views;
using Xamarin.Forms;
using Xunit;

namespace Caltatia.Tests
{
    /// <summary>
    /// The app started from MainActivity on the device stand-in.
    /// </summary>
    [Collection("Forms")]
    public class StartTests
    {
        private readonly DeviceRun _device = new DeviceRun();

        [Fact]
        public void Start_ShowsLandingPageWithAnalyticsSetUp()
        {
            var output = _device.Run("");

            // Both lines must appear on a plain start with an empty script.
            Assert.Contains("[analytics] tracker UA-00000000-2 for Mes Revenus Kiné 1.0", output);
            Assert.Contains("[analytics] UA-00000000-2 view LandingView", output);
            Assert.Contains("[ Continuer ]", output);
        }

        [Fact]
        public void RecreatedActivity_ReportsEachCrashOnce()
        {
            Android.Net.ConnectivityManager.IsOnline = false;
            Android.OS.Looper.Prepare();
            // The first activity is destroyed before a second one starts. The crash raised
            // afterwards must yield exactly one analytics hit, so nothing left from the destroyed
            // activity may report it again.
            var first = new Caltatia.Droid.Activities.MainActivity();
            first.Start(null);
            first.Destroy();
            new Caltatia.Droid.Activities.MainActivity().Start(null);

            // Raise must return true, marking the exception as handled.
            Assert.True(Android.Runtime.AndroidEnvironment.Raise(new System.InvalidOperationException("rotated")));
            Assert.Single(Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.Hits, hit => hit.Contains("rotated"));
        }

        [Fact]
        public void Continuer_OpensCalculatorInsideMenuPage()
        {
            var output = _device.Run("tap Continuer; menu");

            Assert.Contains("=== Paramètres ===", output);
            // A fresh start fills field 1 with 70.
            Assert.Contains("Nombre de séances par semaine   [1] 70", output);
            Assert.Contains("=== Menu ===", output);
        }

        [Fact]
        public void Calculer_ShowsResultsOfTypedFiguresAndSavesSettings()
        {
            // Figures go to fields 1, 3, 6 and 7, and 20,5 is typed with a decimal comma.
            var output = _device.Run("tap Continuer; type 1 50; type 3 20,5; type 6 20000; type 7 1000; tap Calculer");

            // 50 x 47 x 20.5 = 48175; less 20000 of charges, plus 1000 of Madelin
            Assert.Contains("Revenus Brut   48175€   4015€", output);
            // The second column is the yearly figure over 12, rounded: 48175/12 ≈ 4014.6 gives
            // 4015, and 29175/12 ≈ 2431.3 gives 2431.
            Assert.Contains("Revenus net de charges   29175€   2431€", output);
            Assert.Contains("view ResultView", output);
            var settings = File.ReadAllText(Path.Combine(_device.DataDir, "com.calnotia.caltatia", "files", "settings.dat"));
            // The saved settings must hold the typed 50 as 50.0 under a, along with nc set to 1.
            Assert.Contains("\"a\":50.0", settings);
            Assert.Contains("\"nc\":1", settings);
        }

        [Fact]
        public void NewStart_BringsLastInputBack()
        {
            _device.Run("tap Continuer; type 1 42; tap Calculer");

            var output = _device.Run("tap Continuer");

            Assert.Contains("Nombre de séances par semaine   [1] 42", output);
        }

        [Fact]
        public void Spoiler_OpensAndCloses()
        {
            // Splitting on the tap marker gives three parts: before the first tap, between the
            // taps, and after the second. The details may appear only in the middle part.
            var output = _device.Run("tap Continuer; tap Calculer; tap Détails URSSAF; tap Détails URSSAF").Split("> tap Détails URSSAF");

            Assert.DoesNotContain("Allocations Familiales", output[0]);
            Assert.Contains("Allocations Familiales", output[1]);
            Assert.DoesNotContain("Allocations Familiales", output[2]);
        }

        [Fact]
        public void ResultPage_ShowsFiguresOfItsInput()
        {
            // fr-FR makes c0 and the session price print with a comma and a trailing euro sign,
            // matching 20,00 €. Forms.Init is needed here because no DeviceRun starts the app.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Forms.Init(new Android.App.Activity(), null);
            var input = new InputModel { NbSessionPerWeek = 50, RevenuePerSession = 20, ProfessionalCharges = 20000 };

            var texts = new ResultPage(input).Descendants().OfType<Label>().Select(l => l.Text).ToList();

            // 50 x 47 x 20 = 47000 of revenue, 27000 of profit
            Assert.Contains(47000.0.ToString("c0"), texts);
            Assert.Contains(27000.0.ToString("c0"), texts);
            Assert.Contains("20,00 €", texts);
        }
    }
}
