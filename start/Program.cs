using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start program: the engine's part, with the game's scenes, read from typed commands.
/// Settings: GAME_SAVE_DIR names the save folder (default ./save), GAME_OFFLINE=1 starts offline;
/// online, the config-server replacement runs in-process unless STANDIN_HOSTS is set already.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string saveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
        bool offline = Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1";

        if (!offline && Environment.GetEnvironmentVariable("STANDIN_HOSTS") == null)
        {
            Environment.SetEnvironmentVariable("STANDIN_HOSTS", "game-config.example=" + GameConfigServer.Start());
        }

        StartGame.Setup(saveFolder, offline);
        SceneManager.LoadScene(DebugScenes.Preload);
        EngineHost.Step();

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            if (line != string.Empty)
            {
                Console.WriteLine(Answer(line));
            }
        }
        EngineHost.Quit();
    }

    /// <summary>
    /// One command's answer, as the console shows it.
    /// </summary>
    public static string Answer(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "screen":
                return Screen();
            case "tap":
                return Tap(rest);
            case "drag":
                return Drag(words);
            case "select":
                return Select(words);
            case "wait":
                float seconds;
                if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return "usage: wait SECONDS";
                }
                EngineHost.Run(seconds);
                return "waited " + words[1] + " s";
            case "back":
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.Step();
                return "back";
            case "pause":
                EngineHost.Pause(true);
                return "paused";
            case "resume":
                EngineHost.Pause(false);
                return "resumed";
            default:
                return "unknown command: " + words[0];
        }
    }

    // Every open canvas (not one nested in another) with its visible texts and its buttons.
    static string Screen()
    {
        List<string> lines = new List<string>();
        foreach (Canvas canvas in Live<Canvas>())
        {
            if (!canvas.enabled || (canvas.transform.parent != null && canvas.transform.parent.GetComponentInParent<Canvas>() != null))
            {
                continue;
            }
            lines.Add(canvas.name);
            foreach (Text text in canvas.GetComponentsInChildren<Text>())
            {
                if (text.text != string.Empty)
                {
                    lines.Add("  \"" + text.text.Replace("\n", " ") + "\"");
                }
            }
            foreach (Button button in canvas.GetComponentsInChildren<Button>())
            {
                lines.Add("  [" + button.name + "]" + (Tappable(button) ? string.Empty : " (can't be tapped)"));
            }
        }
        return lines.Count == 0 ? "nothing open" : string.Join(Environment.NewLine, lines);
    }

    static string Tap(string name)
    {
        // "NAME N" picks the Nth of same-named buttons as `screen` lists them; without N, the
        // newest, the one on top.
        int nth = 0;
        int space = name.LastIndexOf(' ');
        if (space > 0 && int.TryParse(name.Substring(space + 1), out nth))
        {
            name = name.Substring(0, space);
        }
        List<Button> named = Live<Button>().Where(b => b.name == name).ToList();
        Button button = nth == 0 ? named.LastOrDefault() : named.ElementAtOrDefault(nth - 1);
        if (button == null)
        {
            return "no button " + name;
        }
        if (!Tappable(button))
        {
            return name + " can't be tapped";
        }
        // As Unity's event system does, an exception in the handler is logged and the game goes on.
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception exception)
        {
            Debug.Log(exception.ToString());
        }
        EngineHost.Step();
        return "tapped " + name;
    }

    // As in Unity, a disabled Button component takes no clicks, whatever its interactable.
    static bool Tappable(Button button)
    {
        return button.interactable && button.enabled;
    }

    // Touch down at the first point, moved over a few frames, released at the second.
    static string Drag(string[] words)
    {
        float[] p = new float[4];
        if (words.Length != 5 || !Enumerable.Range(0, 4).All(i => float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out p[i])))
        {
            return "usage: drag X1 Y1 X2 Y2";
        }
        Vector2 from = new Vector2(p[0], p[1]);
        Vector2 to = new Vector2(p[2], p[3]);
        EngineHost.TouchBegin(from);
        EngineHost.Step();
        for (int i = 1; i <= 5; i++)
        {
            EngineHost.TouchMove(from + (to - from) * (i / 5f));
            EngineHost.Step();
        }
        EngineHost.TouchEnd(to);
        EngineHost.Step();
        return "dragged";
    }

    static string Select(string[] words)
    {
        int index;
        if (words.Length != 3 || !int.TryParse(words[2], out index))
        {
            return "usage: select NAME INDEX";
        }
        Dropdown dropdown = Live<Dropdown>().LastOrDefault(d => d.name == words[1]);
        if (dropdown == null)
        {
            return "no dropdown " + words[1];
        }
        if (index < 0 || index >= dropdown.options.Count)
        {
            return words[1] + " has " + dropdown.options.Count + " options";
        }
        dropdown.value = index;
        EngineHost.Step();
        return words[1] + " = " + dropdown.options[index].text;
    }

    // The active components of the live scene objects, oldest first.
    static IEnumerable<T> Live<T>()
    {
        return EngineHost.RootObjects.Where(root => root.activeInHierarchy).SelectMany(root => root.GetComponentsInChildren<T>());
    }
}
