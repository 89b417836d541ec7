/*
 * Static holder for the activity that MainActivity records.
 */
using Android.App;

namespace Caltatia.Droid
{
    internal class AppConfig
    {
        public static Activity CurrentActivity { get; set; }
    }
}
