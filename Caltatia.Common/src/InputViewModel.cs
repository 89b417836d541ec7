/*
 * Holds the user's current input and a simplified-mode flag for data binding, taking the input
 * from the settings loaded by SettingsService. Both setters return early when the value is
 * unchanged, so bound views are notified only on real changes.
 */
using Calnotia.Common.Infrastructure;
using Calnotia.Common.Interface;
using Xamarin.Forms;
using Caltatia.Common.Models;

namespace Caltatia.Common
{
    public class InputViewModel : PropertyNotification
    {
        private InputModel _input;
        private bool _isSimplifiedMode;

        public InputViewModel()
        {
            // Requires SettingsService.LoadAsync to have run first, because a null LocalContext
            // throws here.
            Input = SettingsService.LocalContext.LastInput;
        }

        public InputModel Input
        {
            get { return _input; }
            set
            {
                if (_input == value)
                {
                    return;
                }
                _input = value;
                RaisePropertyChanged(() => Input);
            }
        }

        public bool IsSimplifiedMode
        {
            get { return _isSimplifiedMode; }
            set
            {
                if (_isSimplifiedMode == value)
                {
                    return;
                }
                _isSimplifiedMode = value;
                RaisePropertyChanged(() => IsSimplifiedMode);
            }
        }
    }
}
