/*
 * Yields true only for a non-empty string, so null, empty or non-string values give false;
 * conversion back is not supported, so bindings must be one-way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Calnotia.Common.Renderers
{
    class BadgeVisibleValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;

            return !string.IsNullOrEmpty(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
