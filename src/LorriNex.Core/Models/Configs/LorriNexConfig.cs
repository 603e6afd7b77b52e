/*
 * Loads settings from a JSON file, or starts with empty ones when the file is absent, and writes
 * them back on Save.
 */
using System.IO;
using System.Text.Json;

namespace LorriNex.Core.Models.Configs
{
    public class LorriNexConfig
    {
        private readonly string _path;

        public SettingsInformation SettingsInformation { get; }

        public LorriNexConfig(string path)
        {
            // Made absolute once, so Save writes the same file even if the working directory
            // changes.
            _path = Path.GetFullPath(path);
            SettingsInformation = File.Exists(_path)
                ? JsonSerializer.Deserialize<SettingsInformation>(File.ReadAllText(_path))
                : new SettingsInformation();
        }

        public void Save()
        {
            // The folder is created first because it may not exist at the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllText(_path, JsonSerializer.Serialize(SettingsInformation));
        }
    }

    public class SettingsInformation
    {
        public string ServerUrl { get; set; }
        public string Language { get; set; }
        public string DownloadFolder { get; set; }
    }
}
