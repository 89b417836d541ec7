using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Calnotia.Common.Views.Extensions
{
    /// <summary>
    /// {local:ImageResource Source=...} in XAML: the embedded image of that name, taken from the
    /// loaded assembly that holds it (the app's, not this library's).
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(Source));
            return ImageSource.FromResource(Source, assembly);
        }
    }
}
