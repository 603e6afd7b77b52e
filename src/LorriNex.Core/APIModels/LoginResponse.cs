/*
 * JSON body of an accepted login, holding the token.
 */
namespace LorriNex.Core.APIModels
{
    public class LoginResponse
    {
        public string Token { get; set; }
    }
}
