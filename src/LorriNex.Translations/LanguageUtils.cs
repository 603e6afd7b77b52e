/*
 * Looks up UI texts, taking German from the embedded de.json resource and the caller's fallback
 * otherwise.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace LorriNex.Translations
{
    public static class LanguageUtils
    {
        private static readonly Dictionary<string, string> German =
            JsonSerializer.Deserialize<Dictionary<string, string>>(
                typeof(LanguageUtils).Assembly.GetManifestResourceStream("de.json"));

        public static string Translated(string key, string fallback)
        {
            // German is used only when the UI culture's language is de and the key exists; en, fr
            // or a missing key give the fallback.
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" && German.TryGetValue(key, out var text)
                ? text
                : fallback;
        }
    }
}
