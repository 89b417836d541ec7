using Xamarin.Forms;

namespace Calnotia.Common.Extensions
{
    /// <summary>
    /// Entry whose border and autocorrection a platform renderer can turn off.
    /// </summary>
    public class CustomEntry : Entry
    {
        public bool HideBorders { get; set; }
        public bool DisableAutoCorrect { get; set; }
    }
}
