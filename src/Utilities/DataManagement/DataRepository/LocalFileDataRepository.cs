/*
 * Maps each key to one file path and reads, writes or checks that file, with no caching. Write
 * replaces the whole file and creates the folder first. Read expects the file to exist and throws
 * when it does not.
 */
using System.IO;

namespace _Project.Develop.Runtime.Utilities.DataManagement.DataRepository
{
    /// <summary>
    /// Keeps each key in its own file, folder/key.extension.
    /// </summary>
    public class LocalFileDataRepository : IDataRepository
    {
        private readonly string _folderPath;
        private readonly string _saveFileExtension;

        public LocalFileDataRepository(string folderPath, string saveFileExtension)
        {
            _folderPath = folderPath;
            _saveFileExtension = saveFileExtension;
        }

        public string Read(string key)
        {
            return File.ReadAllText(GetFullPath(key));
        }

        public void Write(string key, string serializedData)
        {
            // Runs on every write, so saving still works if the folder was removed; when the
            // folder already exists it does nothing.
            Directory.CreateDirectory(_folderPath);
            File.WriteAllText(GetFullPath(key), serializedData);
        }

        public bool Exists(string key)
        {
            return File.Exists(GetFullPath(key));
        }

        private string GetFullPath(string key)
        {
            // Key PlayerData with extension json gives folder/PlayerData.json; the extension is
            // given without its dot.
            return Path.Combine(_folderPath, $"{key}.{_saveFileExtension}");
        }
    }
}
