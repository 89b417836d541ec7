/*
 * Gathers string key constants in one static class so each key's text is defined in a single
 * place.
 */
using Xamarin.Forms;

namespace Caltatia.Common.Assets {
    public static class Constants {
        public const string HasReviewedKey = "hasReviewed";
        public const string DontShowWarningKey = "dontShowWarning";
        public const string LaunchCountKey = "launchCount";
    }
}
