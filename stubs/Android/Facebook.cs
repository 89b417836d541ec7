// Stand-in for the Xamarin.Facebook binding (not served here): the SDK's start, printed.
using System;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        public static void SdkInitialize(Android.Content.Context context)
        {
            Console.WriteLine("[facebook] sdk initialized for " + context.PackageName);
        }
    }
}
