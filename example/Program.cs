/*
 * Starts the example desktop app. Main loads the settings file under the user's application-data
 * folder, registers it in Bootstrapper and applies any saved UI language, then starts Avalonia.
 * When the framework is ready, a LoginWindow becomes the main window, and its callback prints the
 * returned token and shuts the app down.
 */
using System;
using System.Globalization;
using System.IO;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Themes.Fluent;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using LorriNex.Core.UI;

namespace LorriNex.Example
{
    public class App : Application
    {
        public override void Initialize()
        {
            Styles.Add(new FluentTheme());
        }

        public override void OnFrameworkInitializationCompleted()
        {
            var desktop = (IClassicDesktopStyleApplicationLifetime)ApplicationLifetime;
            desktop.MainWindow = new LoginWindow(response =>
            {
                Console.WriteLine(response.Token);
                desktop.Shutdown();
            });
            base.OnFrameworkInitializationCompleted();
        }

        public static void Main(string[] args)
        {
            var config = new LorriNexConfig(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LorriNex", "settings.json"));
            // Registering before Avalonia starts lets every window resolve the config.
            Bootstrapper.Register(config);
            // An empty or missing Language keeps the system UI culture.
            if (!config.SettingsInformation.Language.IsNullOrEmpty())
            {
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(config.SettingsInformation.Language);
            }

            AppBuilder.Configure<App>().UsePlatformDetect().StartWithClassicDesktopLifetime(args);
        }
    }
}
