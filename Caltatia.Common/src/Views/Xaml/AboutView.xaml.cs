using System;
using Calnotia.Common.Interface;
using Plugin.GoogleAnalytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Caltatia.Common.Views.Xaml
{
	/// <summary>
	/// Presents basic information and click to access the branded app on store.
	/// </summary>
	public partial class AboutView : ContentPage
	{
		#region Constants
		/// <summary>
		/// String name of the resource file that holds the logo image.
		/// </summary>
		private const string ImageLogo = "Caltatia.Common.Images.MonRdvKine-logo.png";
		#endregion
		/// <summary>
		/// Consctructor.
		/// </summary>
		public AboutView()
		{
			InitializeComponent();

			// The logo is an embedded resource, so this name must match the assembly's manifest
			// name exactly; a wrong name leaves the image blank.
			CallToActionImage.Source = ImageSource.FromResource(ImageLogo);
		}

		protected override void OnAppearing()
		{
			// The view is reported each time the page appears, not once per construction.
			GoogleAnalytics.Current.Tracker.SendView("AboutView");
			base.OnAppearing();

		}

		#region XAML callbacks
		private void CallToActionButton_OnClicked(object sender, EventArgs e)
		{
			GoogleAnalytics.Current.Tracker.SendEvent("Store","Discover","MonRdvKiné");
			// Platforms not listed fall through with no call, so taps there are still counted but
			// open nothing.
			switch (Device.OS)
			{
				case TargetPlatform.iOS:
					DependencyService.Get<IDeviceApi>().RateApp("<ios-store-app-id>");
					break;
				case TargetPlatform.Android:
					DependencyService.Get<IDeviceApi>().RateApp("<android-package-name>");
					break;
				// Both Windows targets share one store identifier.
				case TargetPlatform.WinPhone:
				case TargetPlatform.Windows:
					DependencyService.Get<IDeviceApi>().RateApp("<windows-store-app-id>");
					break;
			}
		}
		#endregion
	}
}
