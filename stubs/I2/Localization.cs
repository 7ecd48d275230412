// Stand-in for I2 Localization: terms come from the game's table Resources/I2Languages.csv (a Key column,
// then one column per language).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string DefaultLanguage = "English";
        static string _current = DefaultLanguage;
        static string[] _languages;
        static Dictionary<string, string[]> _terms;

        static LocalizationManager()
        {
            EngineHost.Resetting += () => _current = DefaultLanguage;
        }

        /// <summary>Setting a language the table lacks keeps the current one.</summary>
        public static string CurrentLanguage
        {
            get { return _current; }
            set
            {
                int column = Column(value);
                if (column > 0) _current = _languages[column];
            }
        }

        public static bool HasLanguage(string language)
        {
            return Column(language) > 0;
        }

        /// <summary>The term's text in the current language, or the term itself when it has none.</summary>
        internal static string Translate(string term)
        {
            string[] row;
            int column = Column(_current);
            if (term != null && column > 0 && _terms.TryGetValue(term, out row) && column < row.Length && row[column].Length > 0)
            {
                return row[column];
            }
            return term;
        }

        static int Column(string language)
        {
            if (_terms == null && !Load()) return -1;
            return Array.FindIndex(_languages, l => string.Equals(l, language, StringComparison.OrdinalIgnoreCase));
        }

        static bool Load()
        {
            TextAsset asset = Resources.Load<TextAsset>("I2Languages");
            if (asset == null) return false;
            List<string[]> rows = ParseCsv(asset.text.TrimStart('\uFEFF'));
            if (rows.Count == 0) return false;
            _languages = rows[0];
            _terms = new Dictionary<string, string[]>();
            for (int i = 1; i < rows.Count; i++)
            {
                _terms[rows[i][0]] = rows[i];
            }
            return true;
        }

        /// <summary>Rows of fields; a quoted field may hold commas, line breaks and doubled quotes.</summary>
        static List<string[]> ParseCsv(string text)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            Action endRow = () =>
            {
                row.Add(field.ToString());
                field.Clear();
                if (row.Count > 1 || row[0].Length > 0) rows.Add(row.ToArray());
                row.Clear();
            };
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n') endRow();
                else if (c != '\r') field.Append(c);
            }
            endRow();
            return rows;
        }
    }

    public static class ScriptLocalization
    {
        public static string Get(string term)
        {
            return LocalizationManager.Translate(term);
        }
    }
}
