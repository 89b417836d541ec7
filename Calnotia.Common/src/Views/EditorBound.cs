/*
 * Wraps a 300-high editor in a flat, unpadded frame. Its text is bound to the property the lambda
 * picks on a source of type T, and it is tinted grey on Android.
 */
using System;
using System.Linq.Expressions;
using Xamarin.Forms;

namespace Calnotia.Common.Views
{
    public class EditorBound<T> : Frame
    {
        public EditorBound(Expression<Func<T, object>> sourceProperty)
        {
            var editor = new Editor() { HeightRequest = 300};
            if (Device.OS == TargetPlatform.Android)
            {
                editor.TextColor = Color.FromHex("#c3c3c3");
            }
            editor.SetBinding(Editor.TextProperty, sourceProperty);
            Content = editor;
            HasShadow = false;
            Padding = 0;
        }
    }
}
