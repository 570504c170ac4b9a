using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh engine, as a fresh install: its own PlayerPrefs folder, the settings
/// read anew, the kit's statics at their start values, and the example's scenes registered. The
/// console (engine log, URLs opened, ads shown) is kept in Log. The icon ads point at two small PNG
/// files of the test's own, so no test reaches outside this machine.
/// </summary>
public class Game : IDisposable
{
    public readonly StringWriter Log = new StringWriter();
    public readonly IconAd[] Icons;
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
        Icons = new[] { Icon("first", 16, 8), Icon("second", 32, 4) };
        AdvertisementHandler.GetInstance().Icons = Icons;
        AdInitializer.Icons = Icons;
    }

    static IconAd Icon(string name, int width, int height)
    {
        byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52,
            0, 0, 0, (byte)width, 0, 0, 0, (byte)height, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
        string file = Path.Combine(Application.persistentDataPath, name + ".png");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(file, png);
        return new IconAd { IconURL = new Uri(file).AbsoluteUri, PlayStoreURL = "market://details?id=" + name };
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
