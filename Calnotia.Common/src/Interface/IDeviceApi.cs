using System;

namespace Calnotia.Common.Interface
{
    public interface IDeviceApi
    {
        /// <summary>
        /// Phone the specified phoneNumber.
        /// </summary>
        /// <param name="phoneNumber">Phone number.</param>
        void Phone(string phoneNumber);

        /// <summary>
        /// Sends a text message with the given body to one phone number.
        /// </summary>
        void Text(string phoneNumber, string message);

        void Mail(string recipient, string subject, string body, bool isHtml = false);

        void Map(string title, string address);

        /// <summary>
        /// Compares the device's OS version against major and minor.
        /// </summary>
        bool CheckDeviceVersion(int major, int minor);

        void RateApp();

        /// <summary>
        /// Overload that names the package to rate instead of the current app.
        /// </summary>
        void RateApp(string packageName);

        void LikeFacebookPage(string pageUrl);

        void ShareOnFacebook(string pageUrl);

        /// <summary>
        /// Gets the version number of the application
        /// </summary>
        /// <value>The version.</value>
        string Version { get; }
    }
}
