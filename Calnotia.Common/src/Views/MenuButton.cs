using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    /// <summary>
    /// Answer button of the side menu's questions.
    /// </summary>
    public class MenuButton : Button
    {
        public MenuButton(string text)
        {
            Text = text;
            TextColor = Color.White;
            BackgroundColor = Color.Transparent;
            BorderColor = Color.White;
            BorderWidth = 1;
        }
    }
}
