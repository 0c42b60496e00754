/*
 * English texts for the localization keys of LocalizationHelper, read from Localization/en.txt
 * beside the program, one KEY=Text per line. A key without a text shows the key itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AI.Localization;

namespace AI.ScanAgent
{
    public sealed class TextFileLocalization : ILocalization
    {
        public TextFileLocalization()
        {
            _texts = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Localization", "en.txt"))
                .Select(line => line.Split('=', 2))
                .Where(pair => pair.Length == 2)
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
        }

        public string GetText(string key) => _texts.TryGetValue(key, out var text) ? text : key;

        private readonly Dictionary<string, string> _texts;
    }
}
