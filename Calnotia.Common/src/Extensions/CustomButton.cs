/*
 * A Button subclass that adds no members; only its type differs from Button.
 */
using Xamarin.Forms;

namespace Calnotia.Common.Extensions
{
    public class CustomButton : Button
    {
    }
}
