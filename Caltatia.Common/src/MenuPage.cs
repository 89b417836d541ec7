/*
 * Builds the app's side menu: a titled, vertically stacked list of icon links inside a scroll
 * view, on the theme's menu background. Each link runs a Command that navigates, opens a modal or
 * shares the app, and the Contact and Share links also log an analytics event. The rate-later and
 * questions entries are built by a FeedbackMenu that receives this page.
 */
using System;
using Caltatia.Common.Views;
using Xamarin.Forms;
using Calnotia.Common.Interface;
using Calnotia.Common.Views;
using Caltatia.Common.Views.Xaml;
using Caltatia.Common.Views.Templates;
using Theme = Caltatia.Common.Views.Templates.Theme;
using Plugin.Share;
using Plugin.GoogleAnalytics;
using Calnotia.Common.Models;

namespace Caltatia.Common
{
    public class MenuPage : ContentPage
    {
        public MenuPage()
        {
            // The feedback helper supplies two ready-made entries, which are inserted into the
            // stack below at fixed positions in the list order.
            var rateMenu = new FeedbackMenu<ContactView>(this, "Mes Revenus Kiné");

            // Device.OnPlatform takes iOS, Android and Windows values in that order, so only iOS
            // gets 20 units of top padding.
            var stack = new StackLayout { Padding = new Thickness(10, Device.OnPlatform (20,0,0), 10, 20) };
          
            stack.Children.Add(new Label { Text = "Menu" , FontSize = 38, TextColor = Color.White});


            stack.Children.Add(new MenuLink("Calculatrice", '\uF1EC',new Command((o)=> {
                App.NavigateToPage<InputView>();
            })));

            stack.Children.Add(new MenuLink("Contact",'\uF003', new Command((o)=> {
                GoogleAnalytics.Current.Tracker.SendEvent("Contact","Contact","");
                var contactView = new ContactView();
                // The contact view is configured and its menu closed before it is pushed, so it
                // opens already in contact mode.
                contactView.SetType(ContactType.Contact);
                contactView.CloseMenu();
                this.Navigation.PushModalAsync(contactView);
            })));


            stack.Children.Add(rateMenu.RateLater);
            stack.Children.Add(new MenuLink("Partager",'\uF1E0',new Command(async (o)=>{

                GoogleAnalytics.Current.Tracker.SendEvent("Store", "Share App", "");

                string result;

                // Only iOS and Android get the choice sheet; any other platform goes straight to
                // the generic link share.
                if (Device.OS == TargetPlatform.iOS || Device.OS == TargetPlatform.Android)
                {
                    result = await DisplayActionSheet("Partager sur", "Annuler", null, "Facebook", "Autre réseau");
                

                    // "Autre réseau" goes to the generic link share; cancel or a dismissed sheet
                    // shares nothing.
                    if (result == "Facebook")
                    {
                        // Facebook sharing goes through a platform service resolved at runtime
                        // from DependencyService.
                        DependencyService.Get<IDeviceApi>().ShareOnFacebook("http://app-share.example");
                    }
                    else if (result == "Autre réseau") { await CrossShare.Current.ShareLink("http://app-share.example"); }
                }

                else { await CrossShare.Current.ShareLink("http://app-share.example"); }
            })));

            stack.Children.Add(new MenuLink("À Propos",'\uF129', new Command((o)=> {
                App.NavigateToPage<AboutView>();
            })));

            stack.Children.Add(rateMenu.Questions);

            // The ScrollView keeps every entry reachable when the stack is taller than the screen.
            Content = new ScrollView{ Content = stack };
            Title = "Menu";
           
            BackgroundColor = Theme.MenuBackgroundColor;
            // One icon per platform: iOS name, Android drawable, Windows asset path.
            Icon = Device.OnPlatform("Menu", "ic_fa_bars.png", "Assets/menu.png");
        }
    }

}
