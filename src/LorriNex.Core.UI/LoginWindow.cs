/*
 * Avalonia login window that checks the typed email and password, confirms that the configured
 * server URL is valid and that an internet connection exists, and then asks LoginViewModel to sign
 * in. After a successful login, the view model's LoginResult goes to the callback given at
 * construction. Each failed check shows a translated error box and stops the attempt. CloseWindow
 * closes the window with that same LoginResult as the dialog result. The view model is also the
 * DataContext, so XAML bindings and this code share its state.
 */
using System;
using LorriNex.Core.APIModels;
using LorriNex.Core.UI.Models;
using LorriNex.Core.UI.ViewModels;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using LorriNex.Core.Functions;
using LorriNex.Core.Functions.Native;
using LorriNex.Core.Models.Configs;
using static LorriNex.Translations.LanguageUtils;

namespace LorriNex.Core.UI
{
    public class LoginWindow : Window
    {
        private readonly LoginViewModel _viewModel;
        
        private readonly TextBox _email;
        private readonly TextBox _password;
        
        public Action<LoginResponse> LoginCompletedAction { get; private set; }

        /// <summary>
        /// The parameterless constructor passes a callback that does nothing, so a successful login
        /// leaves only the result stored in the view model.
        /// </summary>
        public LoginWindow() : this(response => { })
        {
        }

        public LoginWindow(Action<LoginResponse> loginCompletedAction)
        {
            LoginCompletedAction = loginCompletedAction;
            _viewModel = new LoginViewModel();
            DataContext = _viewModel;
            // InitializeComponent must run before the FindControl calls below, because the named
            // controls exist only after the XAML is loaded.
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            _email = this.FindControl<TextBox>("Email");
            _password = this.FindControl<TextBox>("Password");
            // These handlers let the user drag the window by pressing on its background rectangle
            // or its logo image.
            this.FindControl<Rectangle>("Background").PointerPressed += (o, e) => BeginMoveDrag(e);
            this.FindControl<Image>("LogoImage").PointerPressed += (o, e) => BeginMoveDrag(e);

            Width = 480;
            Height = 300;
        }

        public void CloseWindow(object sender, RoutedEventArgs e)
        {
            Close(_viewModel.LoginResult);
        }

        public async void Login(object sender, RoutedEventArgs e)
        {
            // The email is lowercased with the invariant culture, so a mixed-case address and its
            // lowercase form send the same user name.
            var request = new LoginRequest
            {
                UserNameField = _email.Text?.ToLowerInvariant(),
                PasswordField = _password.Text
            };

            // Check for empty/null Username or Password fields.
            if (!request.UserNameField.IsEmail() || request.PasswordField.IsNullOrEmpty())
            {
                await MessageBox.Show(this,
                    Translated("Msg_Invalid_UN_PW", "Invalid Username or Password."),
                    Translated("Msg_GenericError", "Error"),
                    MessageBoxButtons.Ok);
                return;
            }
            
            // Check for malformed Url.
            try
            {
                // Any exception from resolving the config or checking the URL is caught below and
                // reported as a generic error, so it does not escape this async void handler.
                if (!Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl.IsValidUri())
                {
                    await MessageBox.Show(this,
                        Translated("Msg_CheckServer", "Please check your internet connection or server name in Settings"),
                        Translated("Msg_GenericError", "Error"),
                        MessageBoxButtons.Ok);
                    return;
                }
            }
            catch (Exception)
            {
                await MessageBox.Show(this,
                    Translated("Msg_SomethingWrong","Something went wrong"),
                    Translated("Msg_GenericError", "Error"),
                    MessageBoxButtons.Ok);
                return;
            }

            // The connectivity check runs before the view model is called, so an offline user gets
            // the network message rather than the invalid-credentials one.
            if (NetworkUtils.CheckForInternetConnection())
            {
                if (await _viewModel.Login(request))
                {
                    LoginCompletedAction(_viewModel.LoginResult);
                }
                else
                {
                    // Any false result from the view model is reported as bad credentials.
                    await MessageBox.Show(this,
                        Translated("Msg_Invalid_UN_PW", "Invalid Username or Password."),
                        Translated("Msg_GenericError", "Error"),
                        MessageBoxButtons.Ok);
                }
            }
            else
            {
                await MessageBox.Show(this,
                    Translated("Msg_NetworkError",
                        "A network error occurred. Please ensure that you are properly connected to the Internet and try again."),
                    Translated("Msg_GenericError", "Error"),
                    MessageBoxButtons.Ok);
            }
        }

        public async void OpenSettings(object sender, RoutedEventArgs e)
        {
            // Login resolves the config on each call rather than keeping a copy of it.
            var dialog = new SettingsWindow();
            await dialog.ShowDialog(this);
        }
        
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
