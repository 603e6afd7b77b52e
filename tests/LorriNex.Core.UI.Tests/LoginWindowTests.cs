/*
 * Headless UI tests of the sign-in window against the locally started login server. A right
 * account runs the completion callback, and the dialog yields the same response. Refused sign-ins
 * show a message without completing, and the Settings button opens an owned settings window. Each
 * test registers a fresh config first because Bootstrapper is shared across the whole process.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using LorriNex.Core.APIModels;
using Xunit;

namespace LorriNex.Core.UI.Tests
{
    public class LoginWindowTests
    {
        /// <summary>
        /// Shows a window with its two text boxes, found by name, already filled.
        /// </summary>
        private static LoginWindow Show(Action<LoginResponse> loginCompleted, string email, string password)
        {
            var window = new LoginWindow(loginCompleted);
            window.Show();
            window.FindControl<TextBox>("Email").Text = email;
            window.FindControl<TextBox>("Password").Text = password;
            return window;
        }

        [AvaloniaFact]
        public async Task RightAccountCompletesAndClosingGivesTheResponse()
        {
            TestApp.UseConfig(TestApp.ServerUrl);
            var owner = new Window();
            owner.Show();
            var completed = new TaskCompletionSource<LoginResponse>();
            var window = new LoginWindow(completed.SetResult);
            // The dialog task completes only when the window closes, so it is awaited at the end.
            var dialog = window.ShowDialog<LoginResponse>(owner);
            // The test expects an upper-cased email to be accepted.
            window.FindControl<TextBox>("Email").Text = TestApp.Account.ToUpperInvariant();
            window.FindControl<TextBox>("Password").Text = TestApp.Password;

            TestApp.Click(window, "Sign in");
            // Waits at most ten seconds for the callback.
            var response = await completed.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.False(string.IsNullOrEmpty(response.Token));

            window.CloseWindow(null, null);
            Assert.Same(response, await dialog);
        }

        [AvaloniaFact]
        public async Task RefusalsShowTheirMessageAndDoNotComplete()
        {
            var completed = false;
            TestApp.UseConfig(TestApp.ServerUrl);

            // A null email, a wrong password and an unparsable server URL must each show their
            // message.
            var window = Show(_ => completed = true, null, TestApp.Password);
            TestApp.Click(window, "Sign in");
            Assert.Equal("Invalid Username or Password.", await TestApp.MessageOf(window));

            window = Show(_ => completed = true, TestApp.Account, "wrong");
            TestApp.Click(window, "Sign in");
            Assert.Equal("Invalid Username or Password.", await TestApp.MessageOf(window));

            // With an invalid server URL, the test expects the connection message instead of the
            // credentials one.
            TestApp.UseConfig("not a url");
            window = Show(_ => completed = true, TestApp.Account, TestApp.Password);
            TestApp.Click(window, "Sign in");
            Assert.Equal("Please check your internet connection or server name in Settings", await TestApp.MessageOf(window));

            Assert.False(completed);
        }

        [AvaloniaFact]
        public void OpenSettingsShowsASettingsWindowOwnedByTheSignInWindow()
        {
            TestApp.UseConfig(null);
            var window = Show(_ => { }, "", "");

            TestApp.Click(window, "Settings");

            Assert.IsType<SettingsWindow>(Assert.Single(window.OwnedWindows)).Close();
        }
    }
}
