/*
 * A bottom-anchored toast that slides into view and fades in with a message, coloured by its type.
 * The static SetMessage stores a pending text and type shared by every instance, so it must run
 * before ShowMessageBox, which reads them, builds the panel and clears HasMessage. PageHeight is
 * the hidden translation and PageHeight minus TranslateY is the shown one. ShowMessageBox and
 * HideMessageBox animate between the two, while SetHeight jumps straight to the right one when the
 * height changes.
 */
using Calnotia.Common.Extensions;
using Xamarin.Forms;
using Calnotia.Common.Models;

namespace Calnotia.Common.Views
{
    public class MessageBox : Frame
    {
        /// <summary>
        /// Distance the box rises from its hidden position when shown; with PageHeight 600 it rests
        /// at TranslationY 510.
        /// </summary>
        public const int TranslateY = 90;
        private const int TranslationDuration = 1000;
        private const int FadingDuration = 500;

        private Color _textColor;
        private Color _backgroundColor;
        private Color _borderColor;

        // define global vars to store message type/text - potential BUG if multiple message will happen all at once...
        // design decision: all credits/communication toast will stay on screen as long as user wants wants, no dynamic length..
        public static string Message { get; private set; }

        /// <summary>
        /// Kept until ShowMessageBox consumes it; a second SetMessage before then overwrites the
        /// first.
        /// </summary>
        public static MessageType MessageType { get; private set; }
        /// <summary>
        /// Set true by SetMessage and false by ShowMessageBox, so callers can tell whether a
        /// message is still pending.
        /// </summary>
        public static bool HasMessage { get; private set; }

        public static Page Page { get; set; }

        /// <summary>
        /// TranslationY that puts the box in its hidden position; the shown position is derived
        /// from it.
        /// </summary>
        public double PageHeight { get; private set; }

        /// <summary>
        /// Only stores the height; TranslationY is set later by SetHeight or ShowMessageBox.
        /// </summary>
        public MessageBox(double height)
        {
            PageHeight = height;
        }

        public static void SetMessage(string message, MessageType type)
        {
            Message = message;
            MessageType = type;

            HasMessage = true;
        }

        private void BuildMessage(string message, MessageType messageType)
        {
            // Must run before MessagePanel, which reads the colour fields set here.
            SetMessageBoxColors(messageType);
            HasShadow = false;
            Content = MessagePanel(message);
        }

        public bool IsShown { get; private set; }

        public void HideMessageBox()
        {
            IsShown = false;

            // Neither animation is awaited, so fade and slide run together: opacity reaches 0
            // after 500 ms and the slide ends after 1000 ms.
            this.FadeTo(0.0, FadingDuration, Easing.CubicOut);
            this.TranslateTo(0, PageHeight, TranslationDuration, Easing.CubicOut);
        }

        /// <summary>
        /// Repositions without animation, keeping the shown or hidden state. For example, with a
        /// new height of 700 a shown box lands at 610.
        /// </summary>
        public void SetHeight(double height)
        {
            PageHeight = height;
            if (IsShown)
                TranslationY = PageHeight - TranslateY;
            else
            {
                TranslationY = PageHeight;
            }
        }

        public void ShowMessageBox()
        {
            // Snaps to the hidden position first, so the slide always starts from below even if
            // the box was still shown.
            TranslationY = PageHeight;

            //setup the toast message...
            BuildMessage(Message, MessageType);     // ok, since there is no message id magic... but for really only one message displayed at a time, it's cool

            HasMessage = false;
            this.IsShown = true;

            // Fade-in and slide-up both last 1000 ms and run at the same time.
            this.FadeTo(1, TranslationDuration, Easing.CubicOut);
            this.TranslateTo(0, PageHeight - TranslateY, TranslationDuration, Easing.CubicOut);
        }

        private void CloseMessageBox(object sender, System.EventArgs e)
        {
            HideMessageBox();
        }

        private View MessagePanel(string text)
        {
            var label = new Label { Text = text, TextColor = _textColor };

            var close = new AwesomeButton()
            {
                Text = '\uf00d'.ToString(),
                TextColor = _textColor,
                VerticalOptions = LayoutOptions.Start,
                FontSize = 30
            };
            // The close button hides this box without clearing the static message.
            close.Clicked += CloseMessageBox;

            //create main content grid
            var content = new Grid
            {
                BackgroundColor = _backgroundColor,
                ColumnDefinitions =
                {
                    new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition {Width = new GridLength(50)}
                }
            };
            // The padded label fills the star column (0). The close button sits in the fixed
            // 50-unit column (1).
            content.Children.Add(new WrapperWithPadding(label, 20, 8));
            content.Children.Add(close, 1, 0);

            // return styled frame
            return new Frame
            {
                Content = content,
                Padding = 2,
                BackgroundColor = _borderColor,
                HasShadow = false
            };
        }

        /// <summary>
        /// see http://www.w3schools.com/bootstrap/bootstrap_alerts.asp
        /// </summary>
        private void SetMessageBoxColors(MessageType messageType)
        {
            // A type without a case here leaves the colours from the previous build, or default
            // colours on the first build.
            switch (messageType)
            {
                case MessageType.Success:
                    _borderColor = Color.FromHex("d6e9c6");
                    _textColor = Color.FromHex("3c763d");
                    _backgroundColor = Color.FromHex("dff0d8");
                    break;

                case MessageType.Danger:
                    _borderColor = Color.FromHex("ebccd1");
                    _textColor = Color.FromHex("a94442");
                    _backgroundColor = Color.FromHex("f2dede");
                    break;

                case MessageType.Warning:
                    _borderColor = Color.FromHex("faebcc");
                    _textColor = Color.FromHex("8a6d3b");
                    _backgroundColor = Color.FromHex("fcf8e3");
                    break;

                case MessageType.Info:
                    _borderColor = Color.FromHex("bce8f1");
                    _textColor = Color.FromHex("31708f");
                    _backgroundColor = Color.FromHex("d9edf7");
                    break;
            }
        }
    }
}
