/*
 * Widens a base width for longer bound strings. Each character after the first adds 0.33 of the
 * base width.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Calnotia.Common.Renderers
{
    class BadgeWidthConverter : IValueConverter
    {
        private readonly double baseWidth;
        const double widthRatio = 0.33;

        public BadgeWidthConverter(double baseWidth)
        {
            this.baseWidth = baseWidth;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;

            if (text != null && text.Length > 1)
            {
                // Example: with base 20 and "abc", 20 * (1 + 0.33 * 2) = 33.2. Null, non-string or
                // one-character text keeps the base width.
                return baseWidth * (1 + (widthRatio * (text.Length - 1)));
            }

            return baseWidth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
