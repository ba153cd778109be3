using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, the host's scenes and a fresh save folder.</summary>
public abstract class Play : IDisposable
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Engine.Reset();
        Engine.DataPath = folder;
        Engine.Seed(1);
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(folder, true);
    }

    /// <summary>Runs host commands, as typed, and returns what the last one printed.</summary>
    protected static string Do(params string[] lines)
    {
        string printed = "";
        foreach (var line in lines) printed = Program.Command(line);
        return printed;
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;
}
