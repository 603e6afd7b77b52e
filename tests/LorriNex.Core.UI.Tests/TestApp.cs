/*
 * Hosts the headless Avalonia test app and the helpers the UI tests share. These helpers register
 * a fresh settings file, click a button by caption, read a shown message box, and start the login
 * server once on a free loopback port. Tests run one at a time because Bootstrapper and the UI
 * culture are process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Interactivity;
using Avalonia.Themes.Fluent;
using Avalonia.VisualTree;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(LorriNex.Core.UI.Tests.TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorriNex.Core.UI.Tests
{
    public class TestApp : Application
    {
        public const string Account = "tester@lorrinex.test";
        public const string Password = "secret";

        /// <summary>
        /// Started on the first use of ServerUrl and then reused by every test.
        /// </summary>
        private static readonly Lazy<string> Server = new Lazy<string>(StartServer);

        public static string ServerUrl => Server.Value;

        public override void Initialize()
        {
            Styles.Add(new FluentTheme());
        }

        public static AppBuilder BuildAvaloniaApp()
        {
            return AppBuilder.Configure<TestApp>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
        }

        // Registers a LorriNexConfig saved to a new temporary file, as the example does with its settings file.
        public static string UseConfig(string serverUrl)
        {
            // A new GUID name for each call keeps tests from sharing settings.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            var config = new LorriNexConfig(path);
            config.SettingsInformation.ServerUrl = serverUrl;
            // Saved at once so the file exists for tests that compare its contents.
            config.Save();
            Bootstrapper.Register(config);
            return path;
        }

        public static void Click(Window window, string caption)
        {
            // Single throws unless exactly one button has this caption.
            var button = window.GetVisualDescendants().OfType<Button>().Single(b => Equals(b.Content, caption));
            button.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            // Raises the click event and also runs any command, covering either way a button is
            // wired.
            button.Command?.Execute(null);
        }

        // Waits for the message box that owner shows, closes it and gives its text.
        public static async Task<string> MessageOf(Window owner)
        {
            // Polls up to 200 times at 50 ms, about ten seconds; Single below then throws if no
            // box appeared.
            for (var i = 0; i < 200 && !owner.OwnedWindows.OfType<MessageBox>().Any(); i++)
            {
                await Task.Delay(50);
            }

            var box = owner.OwnedWindows.OfType<MessageBox>().Single();
            box.Close();
            return box.FindControl<TextBlock>("Text").Text;
        }

        private static string StartServer()
        {
            // Port 0 lets the system pick a free port, which is read and then released for the
            // server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var url = "http://127.0.0.1:" + port;
            // The account is passed as a configuration argument, filling the server's Accounts
            // section.
            var args = new[] { "--urls", url, $"--Accounts:{Account}={Password}" };
            Task.Run(() => Assembly.Load("LorriNexServer").EntryPoint.Invoke(null, new object[] { args }));
            // Tries to connect up to 100 times at 100 ms intervals until the server accepts; the
            // URL is returned even if it never does.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using var client = new TcpClient("127.0.0.1", port);
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }

            return url;
        }
    }
}
