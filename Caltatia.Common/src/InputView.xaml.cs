/*
 * Builds a Xamarin.Forms form page whose labelled entries are bound to an InputViewModel's Input.
 * The compute button stores that Input in SettingsService, saves it, and opens a ResultView on the
 * same Input object. A second handler toggles a menu by animating MenuContainer's size and opacity
 * together with the margins of Middle and BottomRight.
 */
using System;
using System.Linq.Expressions;
using Caltatia.Common.Models;
using Caltatia.Common.Views.Templates;
using Theme = Caltatia.Common.Views.Templates.Theme;
using Caltatia.Common.Views.Xaml;
using Calnotia.Common.Converters;
using Calnotia.Common.Extensions;
using Calnotia.Common.Views;
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Caltatia.Common
{
    public partial class InputView : ContentPage
    {
        #region Private fields

        private const uint TransitionDuration = 250;
        private readonly Easing _easing;
        private readonly InputViewModel _vm;
        private int SizeExpanded;
        private int SizeCollapsed;
        /// <summary>
        /// Static, so the count is shared by every page instance; each toggle click appends it to
        /// the animation names, giving for example HeightAnimation1 and then HeightAnimation2.
        /// </summary>
        private static int AnimationCount;
        #endregion

        #region Life

        public InputView()
        {
            // SpringOut is the easing used by every animation that Handle_Clicked starts.
            _easing = Easing.SpringOut;
            SizeExpanded = 240;
            SizeCollapsed = 40;
            // Must run before the AddRow calls, because the Detailed grid is created by the XAML
            // load.
            InitializeComponent();
            _vm = new InputViewModel();
            // The bindings created in AddRow resolve against this context, so their expressions
            // are typed on InputViewModel.
            BindingContext = _vm;
            // The row index becomes the grid row, with the label in column 0 and the entry in
            // column 1; only RevenuePerSession passes isDouble and gets the DoubleConverter.
            AddRow<InputViewModel>(Detailed, 0, "Nombre de séances par semaine", x => x.Input.NbSessionPerWeek, Keyboard.Numeric, false);
            AddRow<InputViewModel>(Detailed, 1, "Nombre de semaine travaillées", x => x.Input.NbWorkingWeek, Keyboard.Numeric, false);
            AddRow<InputViewModel>(Detailed, 2, "Prix moyen de la séance (brut)", x => x.Input.RevenuePerSession, Keyboard.Numeric, true);
            AddRow<InputViewModel>(Detailed, 3, "Rétrocession reçue du remplaçant", x => x.Input.ReplacementRetrocession, Keyboard.Numeric, false);
            AddRow<InputViewModel>(Detailed, 4, "Rétrocession reçue de l'assistant", x => x.Input.AssistantRetrocession, Keyboard.Numeric, false);
            AddRow<InputViewModel>(Detailed, 5, "Charge pro sur l'année (dont Madelin)", x => x.Input.ProfessionalCharges, Keyboard.Numeric, false);
            AddRow<InputViewModel>(Detailed, 6, "Madelin", x => x.Input.Madelin, Keyboard.Numeric, false);
        }

        protected override void OnAppearing()
        {
            GoogleAnalytics.Current.Tracker.SendView(nameof(InputView));
            base.OnAppearing();
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Awaits the button animation, then saves, then navigates, so the new page opens only
        /// after the save finishes.
        /// </summary>
        private async void ComputeButton_OnClicked(object sender, EventArgs e)
        {
            await ((ButtonAnimated)sender).AnimateButton();
            // Incremented before the save, so the stored count includes this computation.
            _vm.Input.NumberOfComputation += 1;
            SettingsService.LocalContext.LastInput = _vm.Input;
            await SettingsService.SaveAsync();
            await Navigation.PushAsync(new ResultView(_vm.Input));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The keyboard argument goes straight to the entry, so a null keyboard leaves the entry
        /// with a null Keyboard value.
        /// </summary>
        private static void AddRow<T>(Grid grid, int top, string text, Expression<Func<T, object>> property, Keyboard keyboard = null, bool isDouble = false)
		{
			var label = new Label
			{
			    Text = text, 
                HorizontalOptions = LayoutOptions.Start, 
                VerticalOptions = LayoutOptions.Center,
			    TextColor = Theme.TextColor
			};
		    var entry = new CustomEntry
		    {
		        HideBorders = false,
		        BackgroundColor = Theme.BackgroundColor,
                Keyboard = keyboard,
		        TextColor = Theme.TextColor,
		    };
            //https://stackoverflow.com/questions/2766041/formatting-doubles-for-output-in-c-sharp
            if (isDouble) entry.SetBinding(Entry.TextProperty, property, converter: new DoubleConverter());
            else entry.SetBinding(Entry.TextProperty, property);
            // Adds the label to column 0 and the entry to column 1 of row top; the grid must
            // define enough rows and columns for these positions.
            grid.Children.Add(label, 0, top);
			grid.Children.Add(entry, 1, top);
		}

        #region Testing animation

        /// <summary>
        /// The menu counts as expanded when its measured Height is within 0.1 of 240. It then
        /// collapses: size 240 to 40, opacity 0.8 to 0.3, Middle margin 80 to 0, BottomRight margin
        /// 160 to 0. Any other height expands it, starting from size 0 rather than 40.
        /// </summary>
        private void Handle_Clicked(object sender, EventArgs e)
        {
            // Passed as the rate argument, which is the milliseconds between animation frames;
            // each run lasts TransitionDuration (250 ms).
            const uint length = 32;
            AnimationCount++;
            // Uses the rendered Height, not HeightRequest, so a click during a running animation
            // takes the expand branch.
            if (Math.Abs(MenuContainer.Height - SizeExpanded) < 0.1)
            {
                    MenuContainer.Animate("HeightAnimation" + AnimationCount, x => MenuContainer.HeightRequest = x, SizeExpanded, SizeCollapsed,
                        rate: length, length: TransitionDuration, easing: _easing);
                    MenuContainer.Animate("WidthAnimation" + AnimationCount, x => MenuContainer.WidthRequest = x, SizeExpanded, SizeCollapsed,
                        rate: length, length: TransitionDuration, easing: _easing);
                    MenuContainer.Animate("OpacityAnimation" + AnimationCount, x => MenuContainer.Opacity = x, 0.8, 0.3, rate: length,
                        length: TransitionDuration, easing: _easing);
                    Middle.Animate("MiddleMargin" + AnimationCount, x => Middle.Margin = new Thickness(x), SizeExpanded/3, 0, rate: length,
                        length: TransitionDuration, easing: _easing);
                    BottomRight.Animate("BRMargin" + AnimationCount, x => BottomRight.Margin = new Thickness(x, x, 0, 0), 2 * SizeExpanded / 3, 0,
                        rate: length, length: TransitionDuration, easing: _easing);
                }
            else
            {
                MenuContainer.Animate("HeightAnimation" + AnimationCount, x => MenuContainer.HeightRequest = x, 0, SizeExpanded,
                    rate: length, length: TransitionDuration, easing: _easing);
                MenuContainer.Animate("WidthAnimation" + AnimationCount, x => MenuContainer.WidthRequest = x, 0, SizeExpanded,
                    rate: length, length: TransitionDuration, easing: _easing);
                MenuContainer.Animate("OpacityAnimation" + AnimationCount, x => MenuContainer.Opacity = x, 0.3, 0.8, rate: length,
                    length: TransitionDuration, easing: _easing);
                Middle.Animate("MiddleMargin" + AnimationCount, x => Middle.Margin = new Thickness(x), 0, SizeExpanded/3, rate: length,
                    length: TransitionDuration, easing: _easing);
                BottomRight.Animate("BRMargin" + AnimationCount, x => BottomRight.Margin = new Thickness(x, x, 0, 0), 0, 2 * SizeExpanded / 3,
                    rate: length, length: TransitionDuration, easing: _easing);
            }
        }

        /// <summary>
        /// Returns 0 at t = 0: (0 − 0.125)·2π/0.5 = −π/2 and sin(−π/2) = −1, so 1·(−1) + 1 = 0. At
        /// t = 1 it gives 2^−10·sin(3.5π) + 1 ≈ 0.999, settling close to 1.
        /// </summary>
        static double ElasticEaseOut(double t)
        {
            const double period = 0.5;
            return Math.Pow(2, -10 * t) * Math.Sin((t - period / 4) * (2 * Math.PI) / period) + 1;
        }
        #endregion

        #endregion
    }
}
