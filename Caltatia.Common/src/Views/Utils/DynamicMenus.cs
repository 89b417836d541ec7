using System;
using Xamarin.Forms;
namespace Caltatia.Common.Views.Utils
{
    /// <summary>
    /// Demo page: a menu button expands or contracts five image buttons along one of five
    /// timer-driven paths chosen by the last button pressed.
    /// </summary>
    class DynamicMenus : ContentPage
    {
        /// <summary>
        /// Height/width of the layout, read on each toggle to keep Arc points on screen; zero width
        /// gives infinity or NaN.
        /// </summary>
        double RatioScreen;
        // if it's not a DropDown Menu you need to edit the X and Y position of the button in order to position it in the end
        double delta = frac;
        /// <summary>
        /// Fixed at five; the click handler addresses indices 0 to 4 directly, so fewer buttons
        /// throws there.
        /// </summary>
        Button [] Buttons;
        Button menubutton;
        /// <summary>
        /// Must equal one of the five names checked in the timer, or no button moves during the
        /// animation.
        /// </summary>
        string TypeMenu = "Dropdown";
        /// <summary>
        /// Animation length in seconds and also the value delta flips to; 0.25 s gives about 15
        /// ticks at the 1/60 s timer.
        /// </summary>
        static double frac = 0.25;
        Label texte, titre;
        DateTime beginTime;
        AbsoluteLayout absoluteLayout;
        bool isCurrentPage, okMove;
        // Auxiliar variables
        float each;
        float eachinv;
        double seconds;
        double offset;

        public DynamicMenus()
        {
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this,false);
            // The title of the Page
            titre = new Label {Text = "Animated Buttons",      FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center, TextColor = Color.Maroon, VerticalOptions = LayoutOptions.Start, HeightRequest = 30 };

            // The Buttons: Obviously you can create more, just changing the pictures and the way it's positioned, also try putting 20 buttons.
            Buttons =  new Button [5] { new Button { Text = "", Image = "MenuDeroulant/icon1.png" },
                new Button { Text = "", Image = "MenuDeroulant/icon2.png"},
                new Button { Text = "", Image = "MenuDeroulant/icon3.png"},
                new Button { Text = "", Image = "MenuDeroulant/icon4.png"},
                new Button { Text = "", Image = "MenuDeroulant/icon5.png"}
            };
            // Creating the click action of each button
            foreach(var button in Buttons)
                button.Clicked   += OnButtonClicked;
            // Label containing the type of the animation
            texte = new Label { Text = "Dropdown", FontSize = Device.GetNamedSize (NamedSize.Large, typeof(Label)), TextColor = Color.Maroon, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.CenterAndExpand, HeightRequest = 200 };
            // The main button, that shows and hides the menu
            menubutton             = new Button   { Text = "", Font = Font.SystemFontOfSize (NamedSize.Medium), FontAttributes = FontAttributes.Bold, BackgroundColor = Color.Transparent, TextColor = Color.White, Image = "MenuDeroulant/menu.png", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start, Opacity = 0.95 };
            menubutton.Clicked += OnButtonClicked;

            // Creating an Absolutelayout for the menu entries
            absoluteLayout = new AbsoluteLayout {BackgroundColor = Color.Blue.WithLuminosity(0.8), VerticalOptions = LayoutOptions.FillAndExpand};
            foreach(var button in Buttons)
            {
                absoluteLayout.Children.Add(button);
                AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.PositionProportional);
            }
            // Added after the item buttons so it is drawn on top of them.
            absoluteLayout.Children.Add(menubutton);                                AbsoluteLayout.SetLayoutFlags(menubutton,AbsoluteLayoutFlags.PositionProportional);
            absoluteLayout.Children.Add(texte);                                     AbsoluteLayout.SetLayoutFlags(texte,     AbsoluteLayoutFlags.PositionProportional);
                                                                                    // Proportional 0.5,0.5 centres the label whatever
                                                                                    // the layout size.
                                                                                    AbsoluteLayout.SetLayoutBounds(texte,    new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            var stackLayout = new StackLayout {};
            stackLayout.Children.Add(titre);
            stackLayout.Children.Add(absoluteLayout);

            // Set the content of the page to our Absolute Layout
            Content = stackLayout;

        }

        void OnButtonClicked(object sender, EventArgs e)
        {
            // Re-armed on every click so the timer keeps running after an earlier animation ended.
            isCurrentPage = true;
            // The menu button only toggles with the current TypeMenu; it skips the mode switch
            // below.
            if (sender == menubutton)
            {

            }
            // Animation to Dropdown Menu REMEMBER that you will need to change anchor and end position of the menubutton in the AtributionLayout
            else if (sender == Buttons[4])
            {
                // Setting delta to frac before ExpandContractMenu flips it makes every mode switch
                // start with an expand (delta 0).
                delta = frac;
                menubutton.Text = "";
                TypeMenu = "Dropdown";
                // Proportional 1,0 anchors the menu button top-right for the drop and side paths.
                AbsoluteLayout.SetLayoutBounds(menubutton, new Rectangle(1, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            // Animation to Side Menu REMEMBER that you will need to change anchor and end position of the menubutton in the AtributionLayout
            else if (sender == Buttons[3])
            {
                delta = frac;
                menubutton.Text = "";
                TypeMenu = "Side";
                AbsoluteLayout.SetLayoutBounds(menubutton, new Rectangle(1, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            }
            // Animation to Arc Menu
            else if (sender == Buttons[2])
            {
                delta = frac;
                menubutton.Text = "";
                TypeMenu = "Arc";
                AbsoluteLayout.SetLayoutBounds(menubutton,  new Rectangle(1,0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            // Animation to Demi Circle Menu
            else if (sender == Buttons[1])
            {
                delta = frac;
                menubutton.Text = "";
                TypeMenu = "DemiCircle";
                // Proportional 0.5,1 puts the menu button bottom-centre, where the half-circle and
                // flat paths fan out from.
                AbsoluteLayout.SetLayoutBounds(menubutton, new Rectangle(0.5, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            }
            // Animation to Flat Bottom Menu
            else if (sender == Buttons[0])
            {
                delta = frac;
                menubutton.Text = "";
                TypeMenu = "FlatBottom";
                AbsoluteLayout.SetLayoutBounds(menubutton, new Rectangle(0.5, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

            }
            texte.Text = TypeMenu;
            // Ignored while okMove is true, so clicks during a running animation only change
            // labels and mode.
            ExpandContractMenu();

        }

        void ExpandContractMenu()
        {
            // Taken at click time; a rotation mid-animation is not picked up until the next
            // toggle.
            RatioScreen = absoluteLayout.Height/absoluteLayout.Width;
            // Guards against starting a second timer while one is running.
            if (!okMove)
            {
                // As soon as the movement starts the user can't click corectly in the buttons, so a lot of host can be produced
                okMove = true;
                // this is for a verification so we know how the movement will go: you can change in the middle of the movement with this variable
                if(delta==0)
                    delta = frac;
                else
                    delta = 0;
                // Reset before the timer so the first tick starts from time zero.
                seconds = 0;
                offset = 0;
                beginTime = DateTime.Now;
                // About 60 ticks per second; the callback's return value decides whether the timer
                // repeats.
                Device.StartTimer(TimeSpan.FromSeconds(0.1/6.0), () =>
                {
                    // This is the main timer used to the dynamic animation
                    if (okMove && seconds < frac)
                    {
                    if (TypeMenu == "Dropdown")
                    {
                        // Capped at frac so a late tick still lands on the final position.
                        seconds = Math.Min((DateTime.Now - beginTime).TotalSeconds, frac);
                        // Verifying if the movement is up or down
                        offset = seconds + delta;
                        // Animating the Sin of time[0;1]->[down, up, down]
                        var period = ((Math.Sin(4 * Math.PI * (offset - 1.0 / 8.0)) + 1.0) / 4.0);
                        for(int i = 0; i < Buttons.Length; i++)
                        {
                            // By creating the variables it becomes easier to understand the atribuition of the position of every button
                            float div = (1.0f/Buttons.Length);
                            // Item i gets i/5 of the travel cut off: i=0 reaches y=period, i=4
                            // reaches y=0.2*period.
                            each = i * div;
                            // Not read in this branch.
                            eachinv = Math.Abs(each - Buttons.Length);
                            AbsoluteLayout.SetLayoutBounds(
                                Buttons[i],
                                new Rectangle(
                                    1,                                 // x-axis position, from an small offset
                                    period - each * period,            // y-axis animation
                                    AbsoluteLayout.AutoSize,
                                    AbsoluteLayout.AutoSize));
                        }
                    }
                    else if (TypeMenu == "Side")
                    {
                        seconds = Math.Min((DateTime.Now - beginTime).TotalSeconds, frac);
                        // Verifying if the movement is up or down
                        offset = seconds + delta;
                        // Animating the Sin of time[0;1]->[down, up, down]
                        var period = ((Math.Sin(4 * Math.PI * (offset - 1.0 / 8.0)) + 1.0) / 4.0);
                        for (int i = 0; i < Buttons.Length; i++)
                        {
                            // By creating the variables it becomes easier to understand the atribuition of the position of every button
                            float div = (1.0f / Buttons.Length);
                            each = i * div;
                            eachinv = Math.Abs(each - Buttons.Length);
                            AbsoluteLayout.SetLayoutBounds(
                                Buttons[i],
                                new Rectangle(
                                    1 - 2 * (period - each * period),  // x-axis position, from an small offset
                                    0,                                 // y-axis animation
                                    AbsoluteLayout.AutoSize,
                                    AbsoluteLayout.AutoSize));
                        }
                    }
                    else if (TypeMenu == "Arc")
                    {
                        seconds = Math.Min((DateTime.Now - beginTime).TotalSeconds, frac);
                        // Verifying if the movement is up or down
                        offset = seconds + delta;
                        double x_off = 0;
                        if (delta == frac)
                            x_off = Math.Abs(frac - seconds); // Calculating the inverse time
                        if (delta == 0)
                            x_off = seconds;
                        // Animating the Sin of time[0;1]->[down, up, down]
                        var period = ((Math.Sin(4 * Math.PI * (offset - 1.0 / 8.0)) + 1.0) / 8.0);
                        for (int i = 0; i < Buttons.Length; i++)
                        {
                            // By creating the variables it becomes easier to understand the atribuition of the position of every button
                            float temp = ((float)Math.Sin(3 / 4.0f * (i - 2) * 1.0f) + 1) * 2;
                            // Acos needs an argument in [-1,1]; 0.5*temp-1 keeps it there for temp
                            // in [0,4]. For temp 2, arc is 0.3.
                            double arc = 0.3  * Math.Sin(Math.Acos(0.5 * temp - 1.0)); // trying to encompass the arc withing the ratio of the screen
                            float div = (1.0f / Buttons.Length);
                            // For i=2, temp 2 gives (2+4)/3*0.2+0.2 = 0.6.
                            each = (temp + 2 * i) / 3 * div + 1.0f/Buttons.Length;
                            eachinv = Math.Abs((temp + 2 * i) / 3 * div - 1.0f);
                            AbsoluteLayout.SetLayoutBounds(
                                Buttons[i],
                                new Rectangle(
                                    1 - RatioScreen * (period - each * period) - arc * x_off,  // x-axis position, from an small offset
                                    period-eachinv*period + arc/RatioScreen*x_off,                                                      // y-axis animation
                                    AbsoluteLayout.AutoSize,
                                    AbsoluteLayout.AutoSize));
                        }
                    }
                    else if (TypeMenu == "DemiCircle")
                    {
                        seconds = Math.Min((DateTime.Now - beginTime).TotalSeconds, frac);
                        // Verifying if the movement is up or down
                        offset = seconds + delta;
                        double x_off = 0;
                        if (delta == frac)
                            x_off = Math.Abs(frac - seconds); // Calculating the inverse time
                        if (delta == 0)
                            x_off = seconds;
                        // Animating the Sin of time[0;1]->[down, up, down]
                        var period = ((Math.Sin(((4 * Math.PI) * (offset - 1.0 / 8.0))) + 1.0) / 8);
                        for (int i = 0; i < Buttons.Length; i++)
                        {
                            // By creating the variables it becomes easier to understand the atribuition of the position of every button
                            float temp = ((float)Math.Sin(3 / 4.0f * (i - 2) * 1.0f) + 1) * 2;
                            // The Acos argument depends on x_off/frac, which stays in [0,1], so
                            // with temp in [0,4] it stays in [-1,1].
                            double arc = 0.14 * Math.Sin(Math.Acos(temp * 0.5 * (x_off / frac) - 1.0)); // trying to encompass the arc withing the ratio of the screen
                            // Math.Min with 0 keeps pos at or below 0, so it only pushes items
                            // upward; it is nonzero only while 5*x_off is below 0.5, that is x_off
                            // under 0.1.
                            float pos = (float)Math.Min(0f, 5f * (float)Math.Pow(5f * (float)x_off - 0.5f, 5)); // suddently go up and go down
                            float div = (1.0f / Buttons.Length);
                            each = (temp + i) / 2 * div;
                            eachinv = Math.Abs((temp + i) / 2 * div - 1.0f);
                            AbsoluteLayout.SetLayoutBounds(
                                Buttons[i],
                                new Rectangle(
                                    div + 3 * (period - eachinv * period),  // x-axis position, from an small offset
                                    1 - arc - pos,                                                      // y-axis animation
                                    AbsoluteLayout.AutoSize,
                                    AbsoluteLayout.AutoSize));
                        }
                    }
                    else if (TypeMenu == "FlatBottom")
                    {
                        seconds = Math.Min((DateTime.Now - beginTime).TotalSeconds, frac);
                        // Verifying if the movement is up or down
                        offset = seconds + delta;
                        double x_off = 0;
                        if (delta == frac)
                            x_off = Math.Abs(frac - seconds); // Calculating the inverse time
                        if (delta == 0)
                            x_off = seconds;
                        for (int i = 0; i < Buttons.Length; i++)
                        {
                            // By creating the variables it becomes easier to understand the atribuition of the position of every button
                            float translate = (Buttons.Length - 1.0f)/5.0f; // tries to get the right distance between each button
                            double x_pos = translate * i - 2.0f*translate; // tries to center the buttons even if it there are only 3
                            float div = (0.5f / Buttons.Length);
                            each = i * div;
                            eachinv = Math.Abs(i * div - 1.0f);
                            AbsoluteLayout.SetLayoutBounds(
                                Buttons[i],
                                new Rectangle(
                                    0.5 + x_pos * x_off,  // x-axis position, from an small offset
                                    1,                    // y-axis animation
                                    AbsoluteLayout.AutoSize,
                                    AbsoluteLayout.AutoSize));
                        }
                    }
                        // False once the page has disappeared, which stops the timer
                        // mid-animation and, with okMove cleared, lets the next click start again.
                        okMove = isCurrentPage;
                        return isCurrentPage;
                    }
                    else
                    {
                        // Clearing okMove lets the next click start a new animation.
                        okMove = false;
                        isCurrentPage = false;
                        return isCurrentPage;
                    }
                });
            }
        }

        protected override void OnAppearing()
        {
            // Initial definition of the page: I am making all the button not visible
            base.OnAppearing();
            isCurrentPage = true;
            beginTime = DateTime.Now;
            // Proportional y of -1 parks every item above the visible area until the first expand.
            for (int i = 0; i < Buttons.Length; i++)
                AbsoluteLayout.SetLayoutBounds(
                    Buttons[i],
                    new Rectangle(
                        1, -1, AbsoluteLayout.AutoSize,
                        AbsoluteLayout.AutoSize));
            // The Main Button is the only one that appears in the page, but in the right position
            AbsoluteLayout.SetLayoutBounds(
                    menubutton,
                    new Rectangle(
                        1, 0,AbsoluteLayout.AutoSize, 
                        AbsoluteLayout.AutoSize));
            // These two modes keep the menu button bottom-centre to match where their items open
            // from.
            if (TypeMenu == "DemiCircle"||TypeMenu == "FlatBottom")
                AbsoluteLayout.SetLayoutBounds(
                    menubutton,
                    new Rectangle(
                        0.5, 1,
                        AbsoluteLayout.AutoSize, 
                        AbsoluteLayout.AutoSize));
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Makes the running timer return false on its next tick so it stops off-screen.
            isCurrentPage = false;
        }
    }
}
