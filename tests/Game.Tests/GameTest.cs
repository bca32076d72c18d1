using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game for each test: its own data folder, no objects, and the static
/// state of the scripts and the engine back to their first values.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Directory.CreateTempSubdirectory("game-test").FullName;

    static readonly Type[] Statics = {
        typeof(GB), typeof(GBgame), typeof(Game), typeof(join), typeof(FinishCollision), typeof(Draw_my),
        typeof(StartGame), typeof(GameUI), typeof(SnapScrolling), typeof(colission), typeof(coliss_jump),
        typeof(coliss_jump_zad), typeof(SelectLevel), typeof(SceneManager), typeof(Lean.LeanTouch), typeof(Input),
        typeof(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager),
    };

    protected GameTest()
    {
        Environment.SetEnvironmentVariable(Application.DataPathVariable, Data);
        PlayerLoop.Reset();
        foreach (Type type in Statics)
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral) Restore(f);
        PlayerLoop.SceneBuilder = Scenes.Build;
    }

    static readonly Dictionary<FieldInfo, (object value, bool empty)> first = new Dictionary<FieldInfo, (object, bool)>();

    /// <summary>Puts a static field back to its value at the first test: collections that were empty emptied, settings new.</summary>
    static void Restore(FieldInfo f)
    {
        if (!first.ContainsKey(f))
        {
            object v = f.GetValue(null);
            first[f] = (v, v is IEnumerable e && !(v is string) && !e.Cast<object>().Any());
        }
        var (value, empty) = first[f];
        if (empty) value.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
        if (value is SettingsClass) value = new SettingsClass();
        if (!f.IsInitOnly) f.SetValue(null, value);
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        Directory.Delete(Data, true);
    }

    /// <summary>Loads a scene as the engine does and runs its first frame.</summary>
    protected static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        PlayerLoop.Frames(2);
    }

    /// <summary>Opens a campaign level in the game scene, as the menu's SelStoryLevel leaves GB.</summary>
    protected static void Play(string level)
    {
        Open("menu");
        GB.LevelName = level;
        GB.LevelMenu = "playgame";
        GB.Perehod = "PlayGame";
        Open("game");
    }

    /// <summary>Holds a key for some frames, then runs the frame that sees it released.</summary>
    protected static void Hold(string key, int frames)
    {
        Input.SetKey(key, true);
        PlayerLoop.Frames(frames);
        Input.SetKey(key, false);
        PlayerLoop.Frame();
    }

    /// <summary>The physics engine's report of a contact between two named objects.</summary>
    protected static void Touch(string a, string b, string phase = "Enter") => Program.Contact(GameObject.Find(a), GameObject.Find(b), phase);

    /// <summary>What the game logs while the action runs.</summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    /// <summary>Runs the action as on a device whose culture writes decimals with a comma.</summary>
    protected static void CommaDecimals(Action action)
    {
        CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try { action(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
