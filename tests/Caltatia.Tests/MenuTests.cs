/*
 * Drives the app through scripted DeviceRun runs and checks the printed screens and intent log.
 * The areas covered are the side menu's feedback, share, about and calculator entries, the Font
 * Awesome renderers and crash reporting. A script is a semicolon-separated list of steps such as
 * tap, type and menu, and most begin with tap Continuer to leave the landing page. Runs on the
 * same DeviceRun keep the app's saved state, which is how these tests check that feedback answers
 * persist to the next start.
 */
using Xunit;

namespace Caltatia.Tests
{
    /// <summary>
    /// The side menu and the Android head's own jobs, through MainActivity on the device.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// This is the store intent built from the app's package id, and both the rate-now and
        /// rate-later paths must start exactly this intent.
        /// </summary>
        private const string StoreIntent = "[intent] android.intent.action.VIEW market://details?id=com.calnotia.caltatia";
        private readonly DeviceRun _device = new DeviceRun();

        [Fact]
        public void Feedback_LikeAndRateNow_StartsStoreAndEndsQuestions()
        {
            // Answering Oui to liking the app leads to the rating question, and Oui again opens
            // the store.
            var output = _device.Run("tap Continuer; menu; tap Oui; tap Oui");

            Assert.Contains("Que diriez-vous de la noter?", output);
            Assert.Contains(StoreIntent, output);
            // A second run on the same device starts the app anew; once the app is rated, neither
            // the question nor the rate entry may come back.
            var next = _device.Run("tap Continuer; menu");
            Assert.DoesNotContain("Aimez-vous", next);
            Assert.DoesNotContain("Noter l'application", next);
        }

        [Fact]
        public void Feedback_RateLater_KeepsRateLinkAcrossStarts()
        {
            // Plus tard dismisses the rating question but leaves a Noter l'application entry in
            // the menu for later starts. That entry opens the store without asking again.
            _device.Run("tap Continuer; menu; tap Oui; tap Plus tard");

            var output = _device.Run("tap Continuer; menu; tap Noter l'application");

            Assert.DoesNotContain("Que diriez-vous", output);
            Assert.Contains(StoreIntent, output);
        }

        [Theory]
        [InlineData("Une idée?")]
        [InlineData("Un bug?")]
        public void Feedback_NotLiked_OpensContactFormOfThatType(string answer)
        {
            // Non leads to the Aidez-nous choice. Either answer opens a contact form titled with
            // that answer, and the question is not shown on the next start.
            var output = _device.Run($"tap Continuer; menu; tap Non; tap {answer}");

            Assert.Contains($"=== {answer} ===", output);
            Assert.DoesNotContain("Aidez-nous", _device.Run("tap Continuer; menu"));
        }

        [Fact]
        public void Share_FacebookThroughDeviceApi_OtherThroughSharePlugin()
        {
            // Facebook goes through an Android VIEW intent with the shared address URL-encoded
            // into its query. Autre réseau goes through the share plugin with the plain address.
            var output = _device.Run("tap Continuer; menu; tap Partager; tap Facebook; tap Partager; tap Autre réseau");

            Assert.Contains("+-- Partager sur --", output);
            Assert.Contains("[intent] android.intent.action.VIEW https://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fapp-share.example", output);
            Assert.Contains("[share] link http://app-share.example", output);
        }

        [Fact]
        public void About_ButtonOpensStorePageOfOtherApp()
        {
            var output = _device.Run("tap Continuer; menu; tap À Propos; tap (image)");

            Assert.Contains("view AboutView", output);
            Assert.Contains("[intent] android.intent.action.VIEW market://details?id=<android-package-name>", output);
        }

        [Fact]
        public void Calculatrice_OpensCalculatorOnLastInput()
        {
            var output = _device.Run("tap Continuer; type 1 33; tap Calculer; menu; tap Calculatrice");

            // Only the output after the last tap is searched, so the earlier calculator screen
            // cannot satisfy the check. Field 1 must still hold 33.
            var calculator = output.Substring(output.LastIndexOf("> tap Calculatrice"));
            Assert.Contains("=== Paramètres ===", calculator);
            Assert.Contains("Nombre de séances par semaine   [1] 33", calculator);
        }

        [Fact]
        public void Renderers_DrawAwesomeLabelsAndButtonsWithFontAwesome()
        {
            var output = _device.Run("tap Continuer; menu; tap Contact");

            Assert.Contains("< {f1ec} Calculatrice >", output);
            Assert.Contains("[ {f00d} ]   Contact   [ {f1d8} ]", output);
        }

        [Fact]
        public void Crash_IsHandledAndSentToAnalytics()
        {
            var output = _device.Run("crash; tap Continuer");

            // The crash step raises an InvalidOperationException that is reported as fatal, yet
            // the app still reaches the calculator after Continuer.
            Assert.Contains("exception InvalidOperationException: crash asked on the device (fatal: True)", output);
            Assert.Contains("=== Paramètres ===", output);
        }
    }
}
