using Calnotia.Common.Extensions;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    /// <summary>
    /// A line of the side menu: a FontAwesome icon and a text; a tap runs the command.
    /// </summary>
    public class MenuLink : StackLayout
    {
        public MenuLink(string text, char icon, Command command)
        {
            Orientation = StackOrientation.Horizontal;
            Padding = new Thickness(0, 10);
            Children.Add(new AwesomeLabel { Text = icon.ToString(), TextColor = Color.White, FontSize = 20, WidthRequest = 30 });
            Children.Add(new Label { Text = text, TextColor = Color.White, FontSize = 20 });
            GestureRecognizers.Add(new TapGestureRecognizer { Command = command });
        }
    }
}
