/*
 * Animates a color between two values on a visual element, handing each frame's color to the
 * caller's callback instead of setting a property. ColorTo builds a per-channel linear
 * interpolation and passes it to ColorAnimation, which runs a named animation and exposes its end
 * as a Task. CancelAnimation aborts that animation by the same name, so the two names must stay
 * equal.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Calnotia.Common
{
    public static class ViewExtensions
    {
        public static Task<bool> ColorTo(this VisualElement self, Color fromColor, Color toColor, Action<Color> callback,
            uint length = 250, Xamarin.Forms.Easing easing = null)
        {
            // At t = 0.5, going from (1,0,0,1) to (0,0,1,1) gives (0.5,0,0.5,1).
            Func<double, Color> transform = (t) =>
                Color.FromRgba(fromColor.R + t * (toColor.R - fromColor.R), fromColor.G + t * (toColor.G - fromColor.G), fromColor.B + t * (toColor.B - fromColor.B), fromColor.A + t * (toColor.A - fromColor.A));
            return ColorAnimation(self, "ColorTo", transform, callback, length, easing);
        }

        public static void CancelAnimation(this VisualElement self)
        {
            self.AbortAnimation("ColorTo");
        }

        static Task<bool> ColorAnimation(VisualElement element, string name, Func<double, Color> transform, Action<Color> callback, uint length, Xamarin.Forms.Easing easing)
        {
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();

            // Ticks every 16 ms; the task completes with the bool that Animate passes to its
            // finished callback, which is true when the animation was cancelled.
            element.Animate<Color>(name, transform, callback, 16, length, easing, (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }
    }
}
