/*
 * Stores text files by name in the app's private files folder; GetPath joins every name to
 * FilesDir, so all members read and write the same folder. GetFilesAsync wraps the synchronous
 * directory listing in a completed task, while the async write and read use the async file APIs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calnotia.Common.Interface;
using Calnotia.Droid.Helper;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileHelper))]

namespace Calnotia.Droid.Helper
{
    /// <summary>
    /// IFileHelper on the app's own files folder.
    /// </summary>
    public class FileHelper : IFileHelper
    {
        private static string GetPath(string fileName)
        {
            return Path.Combine(Forms.Context.FilesDir.AbsolutePath, fileName);
        }

        public bool Exist(string fileName)
        {
            return File.Exists(GetPath(fileName));
        }

        public Task<IEnumerable<string>> GetFilesAsync()
        {
            // Only bare file names are returned, the same form the other members take as input.
            return Task.FromResult(Directory.GetFiles(Forms.Context.FilesDir.AbsolutePath).Select(Path.GetFileName));
        }

        public Task WriteOrCreateAsync(string fileName, string content)
        {
            return File.WriteAllTextAsync(GetPath(fileName), content);
        }

        public void WriteOrCreate(string fileName, string content)
        {
            File.WriteAllText(GetPath(fileName), content);
        }

        public Task<string> ReadAsync(string fileName)
        {
            return File.ReadAllTextAsync(GetPath(fileName));
        }

        public void Delete(string fileName)
        {
            File.Delete(GetPath(fileName));
        }
    }
}
