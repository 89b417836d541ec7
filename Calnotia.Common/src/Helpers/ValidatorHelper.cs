using System.Text.RegularExpressions;

namespace Calnotia.Common.Helpers
{
    public static class ValidatorHelper
    {
        /// <summary>
        /// True for one address of the form name@domain.tld; null and empty text are not emails.
        /// </summary>
        public static bool IsEmail(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
