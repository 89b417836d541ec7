using System;
using Calnotia.Common.Views;
using Xamarin.Forms;

namespace Caltatia.Common.Views.Xaml
{
	public partial class LandingView : ContentPage
	{
		private const string ImageLogo = "Caltatia.Common.Images.Caltatia-logo-colored.png";

        public LandingView()
		{
			InitializeComponent();
		    // Replaces the logo set in XAML (Caltatia-logo.png) with the colored resource once
		    // InitializeComponent has built LogoImage; set before that call, the field would still
		    // be null.
		    LogoImage.Source = ImageSource.FromResource(ImageLogo);
		}

        private async void Button_OnClicked(object sender, EventArgs e)
        {
            // Settings are loaded before the menu and input page are created, so they are in place
            // when those pages are built.
            await SettingsService.LoadAsync();
            await ((ButtonAnimated) sender).AnimateButton();
            InputView inputView = new InputView();
            App.MasterDetailPage = new MasterDetailPage()
            {
                Master = new MenuPage(),
                Detail = new NavigationPage(inputView)
                {
                    BarTextColor = Color.White
                }
            };

            // Swapping MainPage drops this page from the app, so the user cannot navigate back to
            // it.
            Application.Current.MainPage = App.MasterDetailPage;
        }
    }
}
