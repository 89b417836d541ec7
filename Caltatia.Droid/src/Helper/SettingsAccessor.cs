/*
 * Keeps settings in a private shared preferences file named "settings" and, for encrypted values,
 * in Xamarin.Essentials SecureStorage, exposing both through ISettingsAccessor. A write picks the
 * typed preference setter from the runtime type of the value; a read returns a default when the
 * key is absent, and the TryReading methods pair that default with whether the key exists. The
 * async SecureStorage calls are blocked on, so callers get plain results.
 */
using Android.Content;
using Calnotia.Common.Interface;
using Calnotia.Droid.Helper;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(SettingsAccessor))]

namespace Calnotia.Droid.Helper
{
    /// <summary>
    /// ISettingsAccessor on the app's shared preferences, which last across starts; encrypted
    /// values go to the secure storage.
    /// </summary>
    public class SettingsAccessor : ISettingsAccessor
    {
        private static ISharedPreferences Preferences =>
            Forms.Context.GetSharedPreferences("settings", FileCreationMode.Private);

        public void Add(string key, object value)
        {
            var editor = Preferences.Edit();
            switch (value)
            {
                case bool b: editor.PutBoolean(key, b); break;
                case int i: editor.PutInt(key, i); break;
                case long l: editor.PutLong(key, l); break;
                case float f: editor.PutFloat(key, f); break;
                // Any other type, a double for instance, is stored as its ToString text and can
                // only be read back through ReadString.
                default: editor.PutString(key, value?.ToString()); break;
            }
            // Apply updates the preferences in memory at once and writes them to disk in the
            // background.
            editor.Apply();
        }

        public void AddEncrypted(string key, string value)
        {
            SecureStorage.SetAsync(key, value).Wait();
        }

        public bool TryReadingString(string key, out string result)
        {
            result = ReadString(key);
            // The read comes first, so result holds the default (null, false or 0) whenever the
            // key is missing, and false is then returned.
            return Preferences.Contains(key);
        }

        public bool TryReadingBoolean(string key, out bool result)
        {
            result = ReadBoolean(key);
            return Preferences.Contains(key);
        }

        public bool TryReadingInt(string key, out int result)
        {
            result = ReadInt(key);
            return Preferences.Contains(key);
        }

        public bool TryReadingEncrypted(string key, out string result)
        {
            result = ReadEncrypted(key);
            return result != null;
        }

        public string ReadString(string key) => Preferences.GetString(key, null);

        public bool ReadBoolean(string key) => Preferences.GetBoolean(key, false);

        public int ReadInt(string key) => Preferences.GetInt(key, 0);

        public long ReadLong(string key) => Preferences.GetLong(key, 0);

        public float ReadFloat(string key) => Preferences.GetFloat(key, 0);

        public string ReadEncrypted(string key) => SecureStorage.GetAsync(key).Result;

        public void Remove(string key)
        {
            Preferences.Edit().Remove(key).Apply();
            // Both stores are cleared because the key may live in either.
            SecureStorage.Remove(key);
        }
    }
}
