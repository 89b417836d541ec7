/*
 * Settings state saved by SettingsService; a new instance starts with a default input, not null.
 */
using Caltatia.Common.Models;
using Xamarin.Forms;

namespace Caltatia.Common
{
    public class LocalContext
    {
        public LocalContext()
        {
            LastInput = new InputModel();
        }
        
        public InputModel LastInput { get; set; }
    }
}
