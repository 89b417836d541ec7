/*
 * Wraps a view in a ContentView with padding. The padding is given either per side or as one
 * horizontal amount for left and right and one vertical amount for top and bottom.
 */
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public class WrapperWithPadding : ContentView
    {
        public WrapperWithPadding(View view, double left, double top, double right, double bottom)
        {
            this.Padding = new Thickness(left, top, right, bottom);
            this.Content = view;
        }

        public WrapperWithPadding(View view, double horizontal, double vertical)
        {
            this.Padding = new Thickness(horizontal, vertical);
            this.Content = view;
        }
    }
}
