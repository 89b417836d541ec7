using System;
using System.Globalization;
using Xamarin.Forms;

namespace Calnotia.Common.Converters
{
    /// <summary>
    /// Shows a double with the converter parameter as its format ("c0", "#€", "##0.00%"...) and
    /// reads typed text back as a double.
    /// </summary>
    public class DoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value).ToString(parameter as string, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result;
            double.TryParse(value as string, NumberStyles.Any, culture, out result);
            return result;
        }
    }
}
