using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: loads Title, runs frames, then turns typed commands into taps and clicks and
/// prints the screen after each. Prefs are saved at the end, so a second run continues the game.
/// </summary>
public static class Program
{
    const string Help = "commands: tap NAME | click NAME | drag NAME DX | gui TEXT | type N TEXT | wait SECONDS | key escape | quit"
        + "  (NAME: object name or path, NAME#2 for the second match)";
    /// <summary>Seconds run after a tap, click, drag or debug button: fades (2/3 s) and a point icon's flight (1 s) finish.</summary>
    const float Settle = 1.5f;

    public static void Main()
    {
        Scenes.Register();
        Player.Load("Title");
        Player.Run(4f);
        Console.WriteLine(Help);
        Console.Write(Player.Screen());
        string line;
        while (!Player.Quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            if (line == "quit") break;
            Console.WriteLine("> " + line);
            string error = Do(line);
            if (error != null) Console.WriteLine(error);
            Console.Write(Player.Screen());
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command; returns what was wrong with it (then nothing has changed), or null.</summary>
    static string Do(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        GameObject go;
        float number;
        switch (words[0])
        {
            case "tap":
                if ((go = Find(arg)) == null) return "no active object '" + arg + "'";
                Player.Tap(go);
                Player.Run(Settle);
                return null;
            case "click":
                if ((go = Find(arg)) == null) return "no active object '" + arg + "'";
                if (!Player.Click(go)) return "'" + arg + "' is disabled";
                Player.Run(Settle);
                return null;
            case "drag":
                int space = arg.LastIndexOf(' ');
                if (space < 0 || !float.TryParse(arg.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    return "usage: drag NAME DX";
                if ((go = Find(arg.Substring(0, space).Trim())) == null) return "no active object '" + arg.Substring(0, space).Trim() + "'";
                if (!Player.Drag(go, new Vector2(number, 0f))) return "'" + arg + "' is disabled";
                Player.Run(Settle);
                return null;
            case "gui":
                if (!Player.PressGUI(arg)) return "no debug button '" + arg + "'";
                Player.Run(Settle);
                return null;
            case "type":
                string[] parts = arg.Split(new[] { ' ' }, 2);
                int index;
                if (parts.Length < 2 || !int.TryParse(parts[0], out index)) return "usage: type N TEXT";
                Player.TypeGUI(index, parts[1]);
                Player.Frame();
                return null;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number) || number < 0) return "usage: wait SECONDS";
                Player.Run(number);
                return null;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(arg, true, out key)) return "unknown key '" + arg + "'";
                Player.Key(key);
                Player.Frame();
                return null;
            default:
                return "unknown command '" + words[0] + "'. " + Help;
        }
    }

    /// <summary>The first active object (or the n-th, with NAME#n) whose name or path ends with NAME; "(Clone)" may be left out.</summary>
    public static GameObject Find(string name)
    {
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        if (name.Length == 0 || n < 1) return null;
        name = "/" + name.Trim('/');
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            string path = "";
            for (Transform p = t; p != null; p = p.parent) path = "/" + p.name + path;
            if ((path.EndsWith(name) || path.Replace("(Clone)", "").EndsWith(name)) && --n == 0) return t.gameObject;
        }
        return null;
    }
}
