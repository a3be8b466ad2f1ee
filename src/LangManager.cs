using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by tag, kept across scenes. They come from the language table in Resources
/// (Language.txt): a row a tag, a tab-separated column a language, headed with GlobalData.Language's
/// names. A language with no text of its own shows English.
/// </summary>
public class LangManager : Singleton<LangManager>
{
    private Dictionary<string, string> _Texts;
    private GlobalData.Language _TextLanguage;

    public string GetText_tag(string tag)
    {
        if (_Texts == null || _TextLanguage != GlobalData.CurLanguage)
            UpdateLanguage();

        string text;
        return _Texts.TryGetValue(tag, out text) ? text : tag;
    }

    /// <summary>
    /// Reads the table again for GlobalData.CurLanguage.
    /// </summary>
    public void UpdateLanguage()
    {
        _TextLanguage = GlobalData.CurLanguage;
        _Texts = new Dictionary<string, string>();

        string[] rows = (Resources.Load("Language", typeof(TextAsset)) as TextAsset).text.Split('\n');
        string[] header = rows[0].TrimEnd('\r').Split('\t');
        int english = Array.IndexOf(header, GlobalData.Language.ENG.ToString());
        int column = Array.IndexOf(header, _TextLanguage.ToString());

        for (int i = 1; i < rows.Length; i++)
        {
            string[] cells = rows[i].TrimEnd('\r').Split('\t');
            if (cells.Length <= english)
                continue;
            bool hasOwn = column > 0 && column < cells.Length && cells[column].Length > 0;
            _Texts[cells[0]] = hasOwn ? cells[column] : cells[english];
        }
    }
}
