/*
 * String checks used for settings and sign-in input.
 */
using System;
using System.Net.Mail;

namespace LorriNex.Core.Functions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsEmail(this string value)
        {
            return MailAddress.TryCreate(value, out var address) && address.Address == value;
        }

        public static bool IsValidUri(this string value)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
