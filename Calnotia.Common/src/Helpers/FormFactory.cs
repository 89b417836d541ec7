using System;
using System.Linq.Expressions;
using Calnotia.Common.Converters;
using Calnotia.Common.Views;
using Xamarin.Forms;

namespace Calnotia.Common.Helpers
{
    /// <summary>
    /// Builds the labels of the code-built forms: titles, captions and values bound to the
    /// binding context through DoubleConverter.
    /// </summary>
    public static class FormFactory
    {
        public static Label LabelTitle(string text)
        {
            return new Label { Text = text, FontSize = 20, FontAttributes = FontAttributes.Bold };
        }

        public static Label LabelForm(string text)
        {
            return new Label { Text = text };
        }

        public static Label LabelForm<T>(Expression<Func<T, object>> property, LayoutOptions horizontalOptions)
        {
            return LabelForm(property, null, horizontalOptions);
        }

        /// <summary>
        /// The format goes to DoubleConverter as its parameter, for example "c0" or "##0.00%".
        /// </summary>
        public static Label LabelForm<T>(Expression<Func<T, object>> property, string format, LayoutOptions horizontalOptions)
        {
            var label = new Label { HorizontalOptions = horizontalOptions };
            label.SetBinding(Label.TextProperty, Binding.Create(property, BindingMode.OneWay, new DoubleConverter(), format));
            return label;
        }

        public static void AddRows(Grid grid, int nb)
        {
            grid.AddRows(nb);
        }
    }
}
