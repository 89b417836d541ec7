/*
 * Checks ContactViewModel.ValidateForm on four forms: the first three each spoil one field (empty
 * title, malformed email, empty message) and the last spoils none, so the result is true only on
 * the last row and each flag falls only for its own field.
 */
using Caltatia.Common.ViewModels;
using Xunit;

namespace Caltatia.Tests
{
    public class ContactFormTests
    {
        [Theory]
        [InlineData("", "a@b.fr", "texte", false, true, true)]
        [InlineData("Titre", "pas-un-email", "texte", true, false, true)]
        [InlineData("Titre", "a@b.fr", "", true, true, false)]
        [InlineData("Titre", "a@b.fr", "texte", true, true, true)]
        public void ValidateForm_FlagsEachField(string title, string email, string message, bool titleValid, bool emailValid, bool messageValid)
        {
            var vm = new ContactViewModel { Title = title, Email = email, Message = message };

            Assert.Equal(titleValid && emailValid && messageValid, vm.ValidateForm());
            Assert.Equal(titleValid, vm.IsTitleValid);
            Assert.Equal(emailValid, vm.IsEmailValid);
            Assert.Equal(messageValid, vm.IsMessageValid);
        }
    }
}
