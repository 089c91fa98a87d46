using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The localisation sheet: each row holds a key and its text in each of the languages.
/// </summary>
public class GoogleSheetData : ScriptableObject
{
    [System.Serializable]
    public class Row
    {
        public string key;
        public List<string> values;     //One text per language, in the order of languages
    }

    public List<string> languages;
    public List<Row> rows;

    public string CurrentLanguage { get; set; }

    public string GetLocValue(string key)
    {
        // A language that the sheet lacks falls back to its first one.
        int index = languages.IndexOf(CurrentLanguage);
        if (index < 0)
        {
            index = 0;
        }

        return rows.Find(row => row.key == key).values[index];
    }
}
