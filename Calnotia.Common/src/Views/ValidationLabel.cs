/*
 * Red message label whose visibility is bound, through an InverseBoolConverter, to a property of
 * the binding context of type T.
 */
using System;
using System.Linq.Expressions;
using Calnotia.Common.Converters;
using Calnotia.Common.Extensions;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public class ValidationLabel<T> : Label
    {
        public ValidationLabel(string text, Expression<Func<T, object>> isVisible)
        {
            Text = text;
            TextColor = Color.Red;
            this.SetBinding(IsVisibleProperty, Binding.Create(isVisible, converter: new InverseBoolConverter()));
        }

        public ValidationLabel(Expression<Func<T, object>> text, Expression<Func<T, object>> isVisible)
        {
            TextColor = Color.Red;
            // Here the message comes from a bound property instead of fixed text.
            this.SetBinding(TextProperty, text);
            this.SetBinding(IsVisibleProperty, Binding.Create(isVisible, converter: new InverseBoolConverter()));
        }
    }
}
