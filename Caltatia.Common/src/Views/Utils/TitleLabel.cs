/*
 * Label that shows the given text in the platform title style, colored with the theme's title
 * color.
 */
using Caltatia.Common.Views.Templates;
using Xamarin.Forms;

namespace Caltatia.Common.Views.Utils
{
    public class TitleLabel : Label
    {
        public TitleLabel(string title)
        {
            base.Text = title;
            base.Style = Xamarin.Forms.Device.Styles.TitleStyle;
            base.TextColor = Theme.TitleColor;
        }
    }
}
