/*
 * Draws AwesomeLabel on Android with a typeface loaded from a font bundled in the app's assets,
 * applied to the native label that the base LabelRenderer creates.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using Calnotia.Common.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AwesomeLabel), typeof(Caltatia.Droid.CustomRenderers.AwesomeLabelRenderer))]

namespace Caltatia.Droid.CustomRenderers
{
    public class AwesomeLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            // The base call creates the native view, so it must run before Control is read below.
            base.OnElementChanged(e);
            var label = Control;
            // The font file must exist in the app's assets, or creating the typeface fails.
            var typeface = Typeface.CreateFromAsset(Forms.Context.Assets, "fontawesome-webfont.ttf");
            label.Typeface = typeface;
        }
    }
}
