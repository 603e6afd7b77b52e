/*
 * Supplies the sign-in labels in the current UI language and performs the login call. It posts the
 * request as JSON to /api/login on the configured server and keeps the parsed response when the
 * server accepts.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Core.Models.Configs;
using static LorriNex.Translations.LanguageUtils;

namespace LorriNex.Core.UI.ViewModels
{
    public class LoginViewModel
    {
        /// <summary>
        /// One HttpClient shared by every instance.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        public LoginResponse LoginResult { get; private set; }

        public string Email => Translated("Login_Email", "Email");
        public string Password => Translated("Login_Password", "Password");
        public string LoginButton => Translated("Login_Button", "Sign in");
        public string SettingsButton => Translated("Login_Settings", "Settings");

        public async Task<bool> Login(LoginRequest request)
        {
            try
            {
                var serverUrl = new Uri(Bootstrapper.Resolve<LorriNexConfig>().SettingsInformation.ServerUrl);
                using var response = await Client.PostAsJsonAsync(new Uri(serverUrl, "/api/login"), request);
                if (!response.IsSuccessStatusCode)
                {
                    return false;
                }

                LoginResult = await response.Content.ReadFromJsonAsync<LoginResponse>();
                return true;
            }
            catch (Exception)
            {
                // A missing or malformed server URL, an unregistered config and network failures
                // all end here as false, and LoginResult keeps its previous value.
                return false;
            }
        }
    }
}
