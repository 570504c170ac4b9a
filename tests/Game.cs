using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh engine, as a fresh install: its own PlayerPrefs folder, the settings
/// read anew, the kit's statics at their start values, and the example's scenes registered. The
/// console (engine log, URLs opened, ads shown) is kept in Log.
/// </summary>
public class Game : IDisposable
{
    public readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string folder = Path.Combine(Path.GetTempPath(), "mash-test-" + Guid.NewGuid());

    public Game()
    {
        Console.SetOut(Log);
        EngineHost.Reset(folder);
        foreach (Type settings in new[] { typeof(MASHGameplaySettings), typeof(AdvertisementHandler) })
        {
            settings.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        AdInitializer.initialized = false;
        AdInitializer.DailyRewardCheck = false;
        AdInitializer.WillShowInformationDialogue = false;
        AdInitializer.WillShowPrivacyDialogue = false;
        AdInitializer.WillShowUpdateDialogueOnMainMenu = false;
        MASHApplication.MainMenuDisplayCount = 0;
        Scenes.Register();
    }

    public void Dispose()
    {
        EngineHost.Reset(folder);
        Console.SetOut(console);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Runs frames of 0.05 seconds for that much real time, as the player does.
    /// </summary>
    public void Run(float seconds = 0.25f)
    {
        for (float t = 0; t < seconds; t += 0.05f)
        {
            EngineHost.Frame(0.05f);
        }
    }

    public void Load(string scene)
    {
        EngineHost.Load(scene);
        Run();
    }

    public void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, name + " is not on the screen");
        EngineHost.Click(target);
        Run();
    }

    public void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        Run();
    }

    public static string Text(string name)
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }
}
