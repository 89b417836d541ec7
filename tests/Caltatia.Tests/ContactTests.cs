using Xunit;

namespace Caltatia.Tests
{
    /// <summary>
    /// The contact form sending to a contact service on this machine.
    /// </summary>
    public class ContactTests
    {
        /// <summary>
        /// Fields are numbered in screen reading order, so 1 to 3 are the title, email and message
        /// of the contact page opened from the side menu.
        /// </summary>
        private const string Form = "tap Continuer; menu; tap Contact; type 1 Titre; type 2 kine@example.fr; type 3 Texte; tap Envoyer; wait 2";
        private readonly DeviceRun _device = new DeviceRun();

        [Fact]
        public void GoodForm_ReachesServiceAndShowsSuccess()
        {
            using (var web = new WebRun())
            {
                _device.ContactServiceUrl = web.Url;

                var output = _device.Run(Form);

                Assert.Contains("Envoi réussi!", output);
                Assert.Contains("[contact] message 1 from MesRevenusKiné 1.0 (Android, MesRevenusKine): Contact \"Titre\" by kine@example.fr: Texte", web.Stop());
            }
        }

        [Fact]
        public void UnreachableService_ShowsFailureScreen()
        {
            var output = _device.Run(Form);

            Assert.Contains("Envoi en cours...", output);
            Assert.Contains("L'envoi n'a malheureusement pas pu aboutir.", output);
            Assert.Contains("[ Relancer ]", output);
            Assert.Contains("[ Modifier ]", output);
        }

        [Fact]
        public void BadForm_FlagsEachFieldAndSendsNothing()
        {
            // Only field 2 is filled, so the title and message stay empty and all three fields
            // must be flagged.
            var output = _device.Run("tap Continuer; menu; tap Contact; type 2 pas-un-email; tap Envoyer");

            Assert.Contains("Veuillez saisir un titre", output);
            Assert.Contains("Veuillez saisir une adresse email valide", output);
            Assert.Contains("Veuillez saisir un message", output);
            Assert.DoesNotContain("Envoi en cours...", output);
        }
    }
}
