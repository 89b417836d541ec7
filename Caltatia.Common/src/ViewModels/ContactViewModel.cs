/*
 * Backs a contact form: ValidateForm checks the three fields and updates the validity flags the
 * view binds to, and SendMessage packs the fields with app and device details into a
 * ContactApiModel, posts it through ContactService and exposes the returned status. SendMessage
 * does not run ValidateForm itself.
 */
using System.Net;
using System.Threading.Tasks;
using Caltatia.Common.Services;
using Calnotia.Common.Helpers;
using Calnotia.Common.Infrastructure;
using Calnotia.Common.Interface;
using Calnotia.Common.Models;
using Xamarin.Forms;

namespace Caltatia.Common.ViewModels
{
    public class ContactViewModel : PropertyNotification
    {
        private readonly ContactType _type;
        private bool _isTitleValid;
        private bool _isMessageValid;
        private bool _isEmailValid;
        private HttpStatusCode _contactStatusCode;

        /// <summary>
        /// The flags start true so no field shows as invalid before the first validation.
        /// </summary>
        public ContactViewModel()
        {
            _isTitleValid = true;
            _isMessageValid = true;
            _isEmailValid = true;
        }

        /// <summary>
        /// The parameterless constructor leaves _type at the default ContactType value.
        /// </summary>
        public ContactViewModel(ContactType type)
            : this()
        {
            _type = type;
        }

        /// <summary>
        /// Plain properties without change notification; only the validity flags and
        /// ContactStatusCode notify the view.
        /// </summary>
        public string Title { get; set; }
        public string Message { get; set; }
        public string Email { get; set; }

        public bool IsTitleValid
        {
            get { return _isTitleValid; }
            set
            {
                _isTitleValid = value;
                RaisePropertyChanged(() => IsTitleValid);
            }
        }

        public bool IsMessageValid
        {
            get { return _isMessageValid; }
            set
            {
                _isMessageValid = value;
                RaisePropertyChanged(() => IsMessageValid);
            }
        }

        public bool IsEmailValid
        {
            get { return _isEmailValid; }
            set
            {
                _isEmailValid = value;
                RaisePropertyChanged(() => IsEmailValid);
            }
        }

        public HttpStatusCode ContactStatusCode
        {
            get { return _contactStatusCode; }
            set
            {
                // Raises PropertyChanged only when the status code actually changes.
                if (value == _contactStatusCode) return;
                _contactStatusCode = value;
                RaisePropertyChanged("ContactStatusCode");
            }
        }

        public async Task<bool> SendMessage()
        {
            var contactModel = new ContactApiModel
                {
                    Application = "MesRevenusKiné",
                    Title = Title,
                    Text = Message,
                    Type = _type,
                    Platform = Device.OS.ToString(),
                    Email = Email,
                    Origin = ContactOrigin.MesRevenusKine,
                    Version = DependencyService.Get<IDeviceApi>().Version
                };

            var contactService = new ContactService();
            // A WebException from PostAsync propagates out of SendMessage and leaves
            // ContactStatusCode as it was; other failures come back as NotFound with a false
            // result.
            await contactService.PostAsync(contactModel);

            ContactStatusCode = contactService.HttpStatusCode;

            return contactService.IsSuccess;
        }

        public bool ValidateForm()
        {
            // All three checks run and set their flags before the combined result, so every
            // invalid field is flagged, not only the first.
            IsMessageValid = !string.IsNullOrEmpty(Message);
            IsTitleValid = !string.IsNullOrEmpty(Title);
            IsEmailValid = ValidatorHelper.IsEmail(Email);
            return IsMessageValid && IsTitleValid && IsEmailValid;
        }
    }
}
