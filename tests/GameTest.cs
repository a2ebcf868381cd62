using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test with no stored PlayerPrefs and reads what the game logs.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    protected string Log => log.ToString();

    protected int Logged(string text) => Log.Split('\n').Count(l => l.Contains(text));

    protected static int Spawned(string name) => Engine.objects.Count(o => o.name == name + "(Clone)");

    public void Dispose() => Console.SetOut(console);
}
