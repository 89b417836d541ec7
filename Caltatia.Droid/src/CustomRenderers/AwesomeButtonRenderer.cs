/*
 * Android renderer for AwesomeButton, registered through ExportRenderer so Xamarin.Forms uses it
 * instead of the default button renderer. Once the base has created the native button, it switches
 * to the bundled icon font, clears the background and applies the element's Padding on all four
 * sides.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using Caltatia.Common;
using Calnotia.Common.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AwesomeButton), typeof(Caltatia.Droid.CustomRenderers.AwesomeButtonRenderer))]

namespace Caltatia.Droid.CustomRenderers
{
    public class AwesomeButtonRenderer : ButtonRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            var button = Control;
            var element = Element as AwesomeButton;
            // The font file must exist in the app's Assets folder; it is loaded again each time
            // the element changes.
            var typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "fontawesome-webfont.ttf");
            button.SetBackgroundColor(Android.Graphics.Color.Transparent);
            button.Typeface = typeface;
            button.SetPadding(element.Padding, element.Padding, element.Padding, element.Padding);
            button.SetWidth(8);
        }
    }
}
