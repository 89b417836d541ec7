/*
 * Holds a shared color constant used for links.
 */
using Calnotia.Common.Renderers;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public static class Theme
    {
        public static readonly Color LinkColor = Color.FromHex("007AFF");
    }
}
