/*
 * A base modal page with a header row and scrollable content below it. GetHeader builds a
 * three-column grid: column 0 has an exit button that pops the modal, column 1 the centred title,
 * and column 2 an optional action button. Subclasses set HeaderBackground, HeaderForeground and
 * PopupTitle before building, because the header reads them only once, when it is created.
 * SetActionButton works both before the header exists, by storing the button for GetHeader to add,
 * and after, by swapping it in place. AnimateInAsync is a virtual hook whose default finishes at
 * once.
 */
using System.Threading.Tasks;
using Calnotia.Common.Extensions;
using Xamarin.Forms;

namespace Calnotia.Common.Views.Pages
{
    public class PopupPageBase : ContentPage
    {
        private Grid _header;
        private Button _actionButton;
        /// <summary>
        /// Kept so that a header built later by GetHeader applies the same right margin.
        /// </summary>
        private int _marginRight;
        /// <summary>
        /// A new label is created on every GetHeader call, so derived classes must use it only
        /// after the header is built.
        /// </summary>
        protected Label TitleLabel;

        public PopupPageBase()
        {
            HeaderForeground = Color.White;
        }

        protected Color HeaderBackground { get; set; }

        protected Color HeaderForeground { get; set; }

        protected string PopupTitle { get; set; }

        /// <summary>
        /// Each call builds a fresh header and stack. Content gets 10 units of horizontal padding
        /// inside a ScrollView.
        /// </summary>
        protected void SetContent(View content)
        {
            var header = GetHeader();
            var stackLayout = new StackLayout();

            // add header
            stackLayout.Children.Add(header);

            // add content
            stackLayout.Children.Add(new ScrollView { Padding = new Thickness(10, 0), Content = content });

            Content = stackLayout;

            // Not awaited, so an override's animation runs on after SetContent returns.
            AnimateInAsync();
        }

        protected void SetActionButton(Button button, int marginRight = 0)
        {
            _marginRight = marginRight;
            // Before a header exists the button is only stored, and GetHeader adds it later.
            if (_header != null)
            {
                // Removes the earlier button first, so column 2 holds only one action.
                RemoveActionButton();
                if (marginRight > 0)
                {
                    _header.Children.Add(new WrapperWithPadding(button, 0, 0, marginRight, 0), 2, 0);
                }
                else
                {
                    _header.Children.Add(button, 2, 0);
                }
            }
            _actionButton = button;
        }

        protected void RemoveActionButton()
        {
            if (_actionButton != null)
            {
                // A button added with a margin is a child of its padding wrapper, which goes too.
                _header.Children.Remove(_actionButton.Parent as WrapperWithPadding ?? (View)_actionButton);
            }
        }

        protected Grid GetHeader()
        {
            // Replaces any earlier header. Device.OnPlatform gives 20 units of top padding on iOS
            // and 0 on the other platforms.
            _header = new Grid
            {
                BackgroundColor = HeaderBackground,
                Padding = new Thickness(0, Device.OnPlatform(20, 0, 0), 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Auto)},
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Auto)}
                }
            };

            var exitButton = new AwesomeButton { Text = '\uf00d'.ToString(), TextColor = HeaderForeground };
            exitButton.Clicked += (s, e) =>
            {
                // Assumes the page was pushed modally; the pop is not awaited.
                Navigation.PopModalAsync();
            };
            _header.Children.Add(exitButton);

            // Re-adds a button set before the header existed, using the stored margin.
            if (_actionButton != null)
            {
                if (_marginRight > 0)
                {
                    _header.Children.Add(new WrapperWithPadding(_actionButton, 0, 0, _marginRight, 0), 2, 0);
                }
                else
                {
                    _header.Children.Add(_actionButton, 2, 0);
                }
            }

            TitleLabel = new Label { Text = PopupTitle, TextColor = HeaderForeground, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            _header.Children.Add(TitleLabel, 1, 0);

            return _header;
        }

        public virtual Task AnimateInAsync()
        {
            return Task.FromResult<object>(null);
        }
    }
}
