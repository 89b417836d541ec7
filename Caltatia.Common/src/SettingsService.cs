/*
 * Loads and saves the shared LocalContext as JSON in one settings file, using the platform file
 * helper resolved by DependencyService. LoadAsync must finish before anything reads LocalContext,
 * and SaveAsync writes whichever instance is current.
 */
using System.Threading.Tasks;
using Calnotia.Common.Helpers;
using Calnotia.Common.Interface;
using Xamarin.Forms;

namespace Caltatia.Common
{
    public static class SettingsService
    {
        private const string FileName = "settings.dat";

        public static LocalContext LocalContext { get; set; }

        public static async Task LoadAsync()
        {
            // With no saved file, a fresh default context is used instead of reading one.
            if (!DependencyService.Get<IFileHelper>().Exist(FileName))
            {
                LocalContext = new LocalContext();
                return;
            }
            var jsonString = await DependencyService.Get<IFileHelper>().ReadAsync(FileName);
            LocalContext = JsonHelper.ReadString<LocalContext>(jsonString);
        }

        public static async Task SaveAsync()
        {
            var jsonString = JsonHelper.WriteString(LocalContext);
            await DependencyService.Get<IFileHelper>().WriteOrCreateAsync(FileName, jsonString);
        }
    }
}
