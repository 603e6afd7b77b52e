/*
 * Credentials sent as the JSON body of POST /api/login.
 */
namespace LorriNex.Core.APIModels
{
    public class LoginRequest
    {
        public string UserNameField { get; set; }
        public string PasswordField { get; set; }
    }
}
