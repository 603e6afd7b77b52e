/*
 * Tests the settings window end to end. Save writes the values to the registered settings file,
 * closes the window and switches the UI to German. Cancel leaves the file byte for byte unchanged,
 * and a malformed server URL shows an error while the window stays open.
 */
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.UI.ViewModels;
using LorriNex.Translations;
using Xunit;

namespace LorriNex.Core.UI.Tests
{
    public class SettingsWindowTests
    {
        [AvaloniaFact]
        public async Task SaveStoresTheSettingsAndPutsTheLanguageInForceCancelStoresNothing()
        {
            var path = TestApp.UseConfig(null);
            var window = new SettingsWindow();
            window.Show();
            var viewModel = (SettingsViewModel)window.DataContext;
            viewModel.ServerUrlVal = "https://lorrinex.test";
            // Index 1 is German.
            viewModel.SetLanguage = viewModel.SupportedLanguages[1];
            viewModel.DownloadFolderVal = Path.GetTempPath();
            try
            {
                TestApp.Click(window, "Save");

                Assert.False(window.IsVisible);
                // Re-reads the file with a new config to prove the values reached disk.
                var saved = new LorriNexConfig(path).SettingsInformation;
                Assert.Equal(("https://lorrinex.test", "de", Path.GetTempPath()),
                    (saved.ServerUrl, saved.Language, saved.DownloadFolder));
                // Save also put German in force.
                Assert.Equal("Fehler", LanguageUtils.Translated("Msg_GenericError", "Error"));

                var stored = File.ReadAllText(path);
                window = new SettingsWindow();
                window.Show();
                ((SettingsViewModel)window.DataContext).ServerUrlVal = "https://other.test";
                // The cancel caption is now German, so the button is found by its translated text.
                TestApp.Click(window, "Abbrechen");

                Assert.False(window.IsVisible);
                Assert.Equal(stored, File.ReadAllText(path));
            }
            finally
            {
                // Undoes the language switch for later tests.
                CultureInfo.DefaultThreadCurrentUICulture = null;
            }
        }

        [AvaloniaFact]
        public async Task SaveRefusesAMalformedServerUrl()
        {
            var path = TestApp.UseConfig(null);
            // Kept to show that a refused save writes nothing.
            var stored = File.ReadAllText(path);
            var window = new SettingsWindow();
            window.Show();
            ((SettingsViewModel)window.DataContext).ServerUrlVal = "lorrinex";

            TestApp.Click(window, "Save");

            Assert.Equal("The server URL is not valid.", await TestApp.MessageOf(window));
            Assert.True(window.IsVisible);
            Assert.Equal(stored, File.ReadAllText(path));
        }
    }
}
