using Xamarin.Forms;

namespace Calnotia.Common.Interface
{
    public interface ISettingsAccessor
    {
        /// <summary>
        /// Adds the specified key and its value to the setting.
        /// </summary>
        /// <param name="key">The key we want to access our value</param>
        /// <param name="value">The value we want to insert in setting</param>
        void Add(string key, object value);


        /// <summary>
        /// Inserts a string in the setting. This string will be encrypted before being placed in setting.
        /// </summary>
        /// <param name="key">Key : the model in wich we want to save our value</param>
        /// <param name="value">Value : the string we want to save</param>
        void AddEncrypted(string key, string value);
        /// <summary>
        /// Try to get the string provided by the key in the setting. To get the string only
        /// </summary>
        /// <returns>true if the key exist</returns>
        /// <param name="key">Key</param>
        /// <param name="result">return this string</param>
        bool TryReadingString(string key, out string result);
        /// <summary>
        /// Try to get the boolean provided by the key in the setting.
        /// </summary>
        /// <returns><c>true</c>, if key exist, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        /// <param name="result">Result.</param>
        bool TryReadingBoolean(string key, out bool result);
        /// <summary>
        /// Try to get the int provided by the key in the setting.
        /// </summary>
        /// <returns><c>true</c>, if key exist, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        /// <param name="result">Result.</param>
        bool TryReadingInt(string key, out int result);
        /// <summary>
        /// Try to get the encrypted string provided by the key in the setting.
        /// </summary>
        /// <returns><c>true</c>, if key exist, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        /// <param name="result">Result.</param>
        bool TryReadingEncrypted(string key, out string result);
        /// <summary>
        /// Get the string provided by the key in the setting.
        /// </summary>
        /// <returns>the string</returns>
        /// <param name="key">Key : the key given to a previous value.</param>
        string ReadString(string key);
        /// <summary>
        /// Get the boolean provided by the key in the setting.
        /// </summary>
        /// <returns>the boolean</returns>
        /// <param name="key">Key.</param>
        bool ReadBoolean(string key);
        /// <summary>
        /// Get the int provided by the key in the setting.
        /// </summary>
        /// <returns>the int</returns>
        /// <param name="key">Key.</param>
        int ReadInt(string key);

        /// <summary>
        /// Works like ReadInt but for long values.
        /// </summary>
        long ReadLong(string key);

        /// <summary>
        /// Works like ReadInt but for float values.
        /// </summary>
        float ReadFloat(string key);

        /// <summary>
        /// Get the encrypted string provided by the key in the setting.
        /// </summary>
        /// <returns>the string</returns>
        /// <param name="key">Key : the key given to a previous encrypted value.</param>
        string ReadEncrypted(string key);
        /// <summary>
        /// Delete the key with its value in the setting.
        /// </summary>
        /// <param name="key">Key.</param>
        void Remove(string key);
    }
}
