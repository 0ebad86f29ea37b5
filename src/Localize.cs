/*
 * The game's texts by key, read once from the localization table (Resources/Localization: one
 * "key<TAB>text" line each, "\n" in a text for a line break). Format gives "" for a key the table
 * does not hold, TryFormat null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Localize
{
    private static Dictionary<string, string> texts;

    private static Dictionary<string, string> Texts
    {
        get
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                var table = Resources.Load<TextAsset>("Localization");
                foreach (string line in table.text.Split('\n'))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
                    }
                }
            }
            return texts;
        }
    }

    public static string Format(Strings key, params object[] args)
    {
        return Format(key.ToString(), args);
    }

    public static string Format(string key, params object[] args)
    {
        return TryFormat(key, args) ?? string.Empty;
    }

    public static string TryFormat(string key, object[] args)
    {
        string text;
        if (key == null || !Texts.TryGetValue(key, out text))
        {
            return null;
        }
        return args == null || args.Length == 0 ? text : string.Format(text, args);
    }
}
