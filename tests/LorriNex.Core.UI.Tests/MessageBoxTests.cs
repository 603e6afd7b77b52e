/*
 * Checks that MessageBox.Show resolves to the clicked button and that Translated follows the UI
 * culture in force.
 */
using System.Globalization;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using LorriNex.Core.UI.Models;
using LorriNex.Translations;
using Xunit;

namespace LorriNex.Core.UI.Tests
{
    public class MessageBoxTests
    {
        [AvaloniaFact]
        public async Task ShowReturnsTheResultOfTheClickedButton()
        {
            var owner = new Window();
            owner.Show();

            // Not awaited yet, because the task completes only after a button is clicked.
            var result = MessageBox.Show(owner, "Delete it?", "Question", MessageBoxButtons.YesNo);
            var box = Assert.Single(owner.OwnedWindows);
            // The title is expected in upper case.
            Assert.Equal("QUESTION", box.FindControl<TextBlock>("TitleText").Text);
            TestApp.Click(box, "No");

            Assert.Equal(MessageBoxResult.No, await result);
        }

        [AvaloniaFact]
        public void TranslatedAnswersInTheLanguageInForceElseTheFallback()
        {
            // Switches to German for the checks; the finally block resets it so later tests see
            // the default culture.
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de");
            try
            {
                Assert.Equal("Abbrechen", LanguageUtils.Translated("Msg_CANCEL", "Cancel"));
                // An unknown key falls back even in German.
                Assert.Equal("Unknown", LanguageUtils.Translated("No_Such_Key", "Unknown"));
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentUICulture = null;
            }
        }
    }
}
