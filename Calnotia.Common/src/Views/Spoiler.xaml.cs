/*
 * Code-behind for a collapsible section: a bar with a title and two chevrons toggles content that
 * is placed inside Container. The content is added when it is set or after the XAML loads. Its
 * height is measured on the first size change. Each click then slides the content by that height,
 * animates the container's height, and swaps the chevrons.
 */
using System;
using Calnotia.Common.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calnotia.Common.Views
{
	[ContentProperty("SpoilerContent")]
    public partial class Spoiler : ContentView
	{
	    private const uint TransitionDuration = 250;
        private View _spoilerContent;
	    private bool _initialized;
	    /// <summary>
	    /// NaN until measured; this is the distance used by every later collapse or expand.
	    /// </summary>
	    private double _height = double.NaN;
	    private readonly Easing _easing = Easing.CubicOut;

	    public Spoiler()
		{
		    InitializeComponent();

            // Content assigned while Container is still null is skipped by UpdateContent, so this
            // call adds it once the XAML elements exist.
            UpdateContent();
		}



	    /// <summary>
	    /// These properties are setters only; they forward to XAML-named elements and do nothing
	    /// while those elements are null.
	    /// </summary>
	    public Color BarBackgroundColor
	    {
	        set { SetBarBackgroundColor(value);}
	    }
	    /// <summary>
	    /// Read only once, at the first size change, to choose the starting state.
	    /// </summary>
	    public bool Collapsed { get; set; }

        public View SpoilerContent
	    {
	        get { return _spoilerContent; }
	        set
	        {
	            _spoilerContent = value;
                UpdateContent();
	        }
	    }

        public Color TextColor
        {
            set { SetColor(value); }
        }

	    public Thickness BarPadding
	    {
	        set { SetBarPadding(value); }
	    }

	    private void SetBarPadding(Thickness thickness)
	    {
	        Bar.Padding = thickness;
	    }

	    public string Title
	    {
	        set
	        {
	            if (TitleLabel != null)
	            {
	                TitleLabel.Text = value;
	            }
	        }
	    }

	    private void SetBarBackgroundColor(Color value)
	    {
	        if (Bar != null)
	        {
	            Bar.BackgroundColor = value;
	        }
	    }


	    private void SetColor(Color value)
	    {
	        if (TitleLabel != null)
	        {
	            TitleLabel.TextColor = value;
	        }

	        if (ChevronDown != null)
	        {
	            ChevronDown.TextColor = value;
	        }

	        if (ChevronUp != null)
	        {
	            ChevronUp.TextColor = value;
	        }
	    }

	    private void UpdateContent()
	    {
	        if (Container == null || SpoilerContent == null)
	        {
	            return;
	        }

            Container.Children.Add(_spoilerContent);
	    }

		private async void Button_OnClicked(object sender, EventArgs e)
		{
		    // A TranslationY near 0 means the section is expanded, so this branch collapses it.
		    // The content slides up by _height while the container height goes from _height to 0.
		    if (Math.Abs(SpoilerContent.TranslationY) < 0.1)
		    {
                SpoilerContent.TranslateTo(0, -_height, TransitionDuration, _easing);
                Container.Animate("SimpleAnimation", (x) => Container.HeightRequest = x, _height, 0, 16, TransitionDuration, _easing);
                // Awaiting the first rotation makes the swap sequential: the up chevron turns
                // edge-on, then the down one turns to face the viewer.
                await ChevronUp.RotateXTo(90, 125);
                ChevronDown.RotateXTo(0, 125);
            }
		    else
		    {
                // Expanding reverses the steps: the content returns to 0 and the container grows
                // from 0 back to _height.
                SpoilerContent.TranslateTo(0, 0, TransitionDuration, _easing);
                Container.Animate("SimpleAnimation", (x) => Container.HeightRequest = x, 0, _height, 16, TransitionDuration, _easing);
                await ChevronDown.RotateXTo(90, 125);
                ChevronUp.RotateXTo(0, 125);
            }
		}

        private void Spoiler_OnSizeChanged(object sender, EventArgs e)
	    {
	        // Runs only once; later size changes, including those caused by the height animation,
	        // return here.
	        if (_initialized)
	        {
	            return;
	        }

	        if (!double.IsNaN(_height) && _height >= 0)
	        {
	            return;
	        }

	        // For example, content 120 tall starts collapsed by translating to -120 and setting
	        // the container height to 0.
	        _height = SpoilerContent.Height;

	        if (Collapsed)
	        {
                SpoilerContent.TranslationY = -_height;
	            Container.HeightRequest = 0;

                if (Device.OS == TargetPlatform.Android)
	            {
	                Container.Animate("SimpleAnimation", (x) => Container.HeightRequest = x, 5, 0, 16, TransitionDuration, _easing);
                }

	            // Starting collapsed turns the up chevron edge-on so that only the down chevron
	            // shows; starting expanded does the opposite.
	            ChevronUp.RotationX = 90;
	        }
	        else
	        {
	            ChevronDown.RotationX = 90;
	        }

	        _initialized = true;
	    }
	}
}
