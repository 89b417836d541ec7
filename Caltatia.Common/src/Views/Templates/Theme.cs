/*
 * Fixed application color palette shared as static read-only fields, read for example by the menu
 * page background and title labels.
 */
using Xamarin.Forms;

namespace Caltatia.Common.Views.Templates
{
    public static class Theme
    {
        /// <summary>
        /// Color.FromRgba with integer channels takes 0–255 values, so all 255 gives opaque white.
        /// </summary>
        public readonly static Color ThemeColor = Color.FromRgba(255,255,255,255);
        public readonly static Color MenuBackgroundColor = Color.FromHex("00607e");
        public readonly static Color SpoilerBarColor = Color.FromHex("8FE4FF");
        public readonly static Color ButtonColor = Color.FromHex("72B6CC");
        public readonly static Color ButtonTextColor = Color.FromHex("f5fdff");
        public readonly static Color LandingTextColor = Color.FromHex("8FE4FF");
        public readonly static Color TextColor = Color.FromHex("8FE4FF");
        public readonly static Color BackgroundColor = Color.FromHex("243940");
        /// <summary>
        /// Equal channels of 125 give a mid gray.
        /// </summary>
        public readonly static Color CellSubTitleColor = Color.FromRgba(125,125,125,255);
        public readonly static Color BarTintColor = Color.FromHex("00baf5");
        /// <summary>
        /// Used as the text color of TitleLabel.
        /// </summary>
        public readonly static Color TitleColor = Color.FromRgba(47,146,254,255);
    }
}
