// Stand-in for Language (localisation helper): Get(key) reads Resources/Language.json (key -> text) beside the assembly.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class Language
{
    static Dictionary<string, string> texts;

    public static string Get(string key)
    {
        if (texts == null)
        {
            string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Language.json");
            texts = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
        }
        return texts.TryGetValue(key, out string text) ? text : key;
    }
}
