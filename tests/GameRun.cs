// Runs the game through the host, as the program does, with its own save folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameRun
{
    public readonly string saveFolder;
    readonly GameHost host;
    readonly StringWriter output = new StringWriter();

    public GameRun(string scene = "0", string saveFolder = null)
    {
        this.saveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Console.SetOut(output);
        host = new GameHost(this.saveFolder);
        host.Start(scene);
    }

    /// <summary>A new start of the program on the same saved data.</summary>
    public GameRun Restart(string scene = "0") => new GameRun(scene, saveFolder);

    /// <summary>Runs host commands; returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            host.Execute(command);
        }
        return output.ToString().Substring(from);
    }

    public string log => output.ToString();

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static GameObject Named(string name)
    {
        foreach (GameObject o in Engine.objects)
        {
            if (o.name == name || o.name == name + "(Clone)") return o;
        }
        return null;
    }
}
