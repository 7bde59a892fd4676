// Stand-in for the maker's library ITTranslate2026_Net10 (LocalizationManager, TR): translates the program's
// German texts by id from translations.json, laid out as { "en": { "103": "OK", ... } }.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace ITTranslate2026_Net10
{
    public sealed class LocalizationManager
    {
        public static LocalizationManager Instance { get; } = new LocalizationManager();

        private string language;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        private LocalizationManager() { }

        /// <summary>Loads the translations of one language ("en", "en-US", ...) from the file; a missing file means no translations.</summary>
        public void Load(string filePath, string languageCode)
        {
            language = languageCode.Split('-', '_')[0].ToLowerInvariant();
            texts = new Dictionary<string, string>();
            if (!File.Exists(filePath)) return;
            var all = new JavaScriptSerializer().Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(filePath));
            if (all != null && all.TryGetValue(language, out var loaded) && loaded != null) texts = loaded;
        }

        /// <summary>
        /// The loaded text of the id, or null. Translations apply only while the program runs in the loaded
        /// language (CurrentUICulture): several texts are also column names and values of the configuration
        /// file, so a program running in German keeps its German texts even when English was loaded.
        /// </summary>
        internal string Get(int id)
        {
            if (language != CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) return null;
            return texts.TryGetValue(id.ToString(CultureInfo.InvariantCulture), out var s) && !string.IsNullOrEmpty(s) ? s : null;
        }
    }

    public static class TR
    {
        private static readonly Regex placeholder = new Regex(@"\{[^{}]+\}");

        /// <summary>A text without id stays as it is.</summary>
        public static string T(string text) => text;

        public static string T(string text, int id) => LocalizationManager.Instance.Get(id) ?? text;

        /// <summary>As T(text, id), with the one {name} placeholder of the text filled with the value.</summary>
        public static string T(string text, int id, string value) => placeholder.Replace(T(text, id), _ => value ?? "", 1);
    }
}
