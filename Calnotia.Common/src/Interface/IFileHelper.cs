/*
 * Abstracts file storage by file name: existence checks, listing, reading, deleting, and writing
 * that creates a missing file, synchronously or asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calnotia.Common.Interface
{
    public interface IFileHelper
    {
        bool Exist(string fileName);
        Task<IEnumerable<string>> GetFilesAsync();
        Task WriteOrCreateAsync(string fileName, string content);
        void WriteOrCreate(string fileName, string content);
        Task<string> ReadAsync(string fileName);
        void Delete(string fileName);
    }
}
