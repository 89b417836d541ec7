/*
 * An entry whose text is bound, through the given lambda, to a property of a source of type T. It
 * is left-aligned and tinted grey on Android.
 */
using System;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public class EntryBound<T> : Entry
    {
        public EntryBound(Expression<Func<T, object>> sourceProperty)
        {
            HorizontalTextAlignment = TextAlignment.Start;
            if (Device.OS == TargetPlatform.Android)
            {
                this.TextColor = Color.FromHex("#c3c3c3");
            }
            this.SetBinding(Entry.TextProperty, sourceProperty);
        }
    }
}
