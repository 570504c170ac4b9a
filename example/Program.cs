using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game's scenes on the engine stand-in from commands typed one a line:
/// click NAME, back, wait SECONDS. Progress is kept in the user's PlayerPrefs file.
/// </summary>
public static class Program
{
    const float FrameSeconds = 0.05f;

    public static void Main()
    {
        EngineHost.Reset(null);
        Scenes.Register();
        EngineHost.Load(Scenes.StartScene);
        RunFrames(1);
        PrintScreen();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            if (command == "click" && words.Length == 2)
            {
                GameObject target = Clickable().FirstOrDefault(g => Named(g) == words[1].Trim());
                if (target == null)
                {
                    Console.WriteLine("Nothing to click named " + words[1]);
                    continue;
                }
                EngineHost.Click(target);
                RunFrames(5);
            }
            else if (command == "back" && words.Length == 1)
            {
                EngineHost.PressKey(KeyCode.Escape);
                RunFrames(5);
            }
            else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // Game time, which passes as real time so downloads can finish: while a dialog slows
                // time down, a wait takes more frames.
                float until = Time.time + seconds;
                for (int i = 0; i < 1000000 && Time.time < until && !EngineHost.QuitRequested; i++)
                {
                    EngineHost.Frame(FrameSeconds);
                    System.Threading.Thread.Sleep((int)(Time.deltaTime * 1000));
                }
            }
            else
            {
                Console.WriteLine("Commands: click NAME, back, wait SECONDS");
                continue;
            }
            PrintScreen();
        }
        PlayerPrefs.Save();
    }

    static void RunFrames(int count)
    {
        for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
        {
            EngineHost.Frame(FrameSeconds);
        }
    }

    static GameObject[] Clickable()
    {
        return UnityEngine.Object.FindObjectsOfType<Selectable>().Where(s => s.interactable && s.isActiveAndEnabled).Select(s => s.gameObject).Distinct().ToArray();
    }

    // Objects of the same name, such as the cells of a list, are told apart as Name#2, Name#3.
    static string Named(GameObject go)
    {
        int n = Clickable().TakeWhile(g => g != go).Count(g => g.name == go.name);
        return n == 0 ? go.name : go.name + "#" + (n + 1);
    }

    static void PrintScreen()
    {
        if (EngineHost.QuitRequested)
        {
            Console.WriteLine("== The game quit.");
            return;
        }
        Console.WriteLine("== Scene: " + Application.loadedLevelName);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("   " + text.name + ": " + text.text);
        }
        Console.WriteLine("   Buttons: " + string.Join(", ", Clickable().Select(Named)));
    }
}
