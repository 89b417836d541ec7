using Xamarin.Forms;

namespace Calnotia.Common.Extensions
{
    /// <summary>
    /// Label drawn with the FontAwesome font by the platform renderer; its text is an icon code.
    /// </summary>
    public class AwesomeLabel : Label
    {
    }
}
