using Xamarin.Forms;

namespace Calnotia.Common.Extensions
{
    /// <summary>
    /// Button drawn with the FontAwesome font by the platform renderer; its text is an icon code.
    /// Padding is the inner space the renderer gives each side.
    /// </summary>
    public class AwesomeButton : Button
    {
        public new int Padding { get; set; }
    }
}
