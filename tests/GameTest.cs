using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is one shared state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no saved data, a seeded Random, the example's scenes and the console captured.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out, errors = Console.Error;
    protected static SaveStateHelper Save => SaveStateHelper.Instance;

    protected GameTest()
    {
        Console.SetOut(output);
        Console.SetError(output);
        Host.RegisterScenes();
        UnityEngine.Random.InitState(1);
        Save.deleteAllData();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(errors);
    }

    /// <summary>A new run in the scene, its first frame done.</summary>
    protected static void Begin(string scene)
    {
        Engine.Start(scene);
        Engine.Frame();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static T Find<T>() => Object.FindObjectsOfType<T>().First();

    protected static Image Icon(string prefix) => Object.FindObjectsOfType<Image>().Single(i => i.sprite.name.StartsWith(prefix));

    protected static string TextOf(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text;

    protected static void WithLanguage(string culture, Action action)
    {
        var device = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try { action(); }
        finally { CultureInfo.CurrentUICulture = device; }
    }
}
