/*
 * Backs the settings window. It loads the server URL, downloads folder and language from the
 * registered config and shows its labels in the current UI language. On save, it validates the
 * URL, writes the three values to the settings file and switches the UI language. A malformed URL
 * is reported in a message box over the given window, and nothing is stored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.UI.Models;
using static LorriNex.Translations.LanguageUtils;

namespace LorriNex.Core.UI.ViewModels
{
    public class SettingsViewModel : INotifyPropertyChanged
    {
        private readonly LorriNexConfig _config = Bootstrapper.Resolve<LorriNexConfig>();
        private string _downloadFolderVal;

        public SettingsViewModel()
        {
            ServerUrlVal = _config.SettingsInformation.ServerUrl;
            _downloadFolderVal = _config.SettingsInformation.DownloadFolder;
            // Preselects the supported language whose two-letter name matches the current UI
            // culture, else the first entry, English; a French system therefore starts on English.
            SetLanguage = SupportedLanguages.FirstOrDefault(language =>
                    language.TwoLetterISOLanguageName == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                ?? SupportedLanguages[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string SelectLanguage => Translated("Settings_SelectLanguage", "Language");
        public string ServerUrl => Translated("Settings_ServerUrl", "Server URL");
        public string DownloadFolder => Translated("Settings_DownloadFolder", "Downloads folder");
        public string CancelButton => Translated("Settings_Cancel", "Cancel");
        public string SaveButton => Translated("Settings_Save", "Save");
        /// <summary>
        /// The assembly version has four parts, for example v1.2.0.0.
        /// </summary>
        public string CurrentVersion => "v" + typeof(SettingsViewModel).Assembly.GetName().Version;

        public List<CultureInfo> SupportedLanguages { get; } =
            new List<CultureInfo> { new CultureInfo("en"), new CultureInfo("de") };

        /// <summary>
        /// Unlike DownloadFolderVal, this property and ServerUrlVal raise no PropertyChanged, so
        /// setting them from code does not update a bound view.
        /// </summary>
        public CultureInfo SetLanguage { get; set; }

        public string ServerUrlVal { get; set; }

        public string DownloadFolderVal
        {
            get => _downloadFolderVal;
            set
            {
                _downloadFolderVal = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DownloadFolderVal)));
            }
        }

        public async Task<bool> SaveSettings(Window owner)
        {
            // A null, relative or non-http(s) value such as lorrinex is refused before anything is
            // written.
            if (!ServerUrlVal.IsValidUri())
            {
                await MessageBox.Show(owner,
                    Translated("Msg_InvalidServerUrl", "The server URL is not valid."),
                    Translated("Msg_GenericError", "Error"),
                    MessageBoxButtons.Ok);
                return false;
            }

            _config.SettingsInformation.ServerUrl = ServerUrlVal;
            // Name is the culture code, de or en, which Program.cs passes back to CultureInfo at
            // the next start.
            _config.SettingsInformation.Language = SetLanguage.Name;
            _config.SettingsInformation.DownloadFolder = DownloadFolderVal;
            _config.Save();
            // Setting the default culture after saving makes later Translated calls answer in the
            // new language.
            CultureInfo.DefaultThreadCurrentUICulture = SetLanguage;
            return true;
        }
    }
}
