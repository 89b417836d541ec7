/*
 * Checks the version check that MainActivity runs at start. A WebRun serves a page reporting a
 * given published version, DeviceRun is pointed at it, and the script waits one step and taps Oui.
 * The dialog must appear only when that version is newer than the app's and the device is online.
 */
using Xunit;

namespace Caltatia.Tests
{
    /// <summary>
    /// The update check that MainActivity runs at start, against the store page stand-in.
    /// </summary>
    public class UpdateTests
    {
        private const string Dialog = "+-- Nouvelle version --";
        private readonly DeviceRun _device = new DeviceRun();

        private string Start(string published, string arguments = "")
        {
            // The web server lives only for this run and is disposed after it. StoreUrl ends with
            // id= so the app can append its package id.
            using (var web = new WebRun("--version " + published))
            {
                _device.StoreUrl = web.Url + "store/apps/details?id=";
                return _device.Run("wait 1; tap Oui", arguments);
            }
        }

        [Fact]
        public void NewerVersion_ShowsDialogAndOuiStartsStoreIntent()
        {
            var output = Start("1.1");

            Assert.Contains(Dialog, output);
            Assert.Contains("Voulez-vous mettre à jour maintenant?", output);
            // Oui opens the public store page for the package, not the address the check read.
            Assert.Contains("[intent] android.intent.action.VIEW https://play.google.com/store/apps/details?id=com.calnotia.caltatia", output);
        }

        [Theory]
        [InlineData("1.0", "")]
        [InlineData("1.1", "--offline")]
        public void SameVersionOrOffline_ShowsNoDialog(string published, string arguments)
        {
            // 1.0 equals the running version, and with --offline no dialog appears even though 1.1
            // is newer.
            Assert.DoesNotContain(Dialog, Start(published, arguments));
        }
    }
}
