using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads "menu" before each test and quits after it, as the example does; the engine's state is
/// static, so tests run one at a time.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Scenes.Register();
        Player.Start("menu");
    }

    public void Dispose()
    {
        Application.Quit();
        Player.Frame();
    }

    /// <summary>
    /// Runs typed commands and returns what they printed.
    /// </summary>
    protected string Do(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
        return output.ToString();
    }

    protected void NewGame() => Do("click NewGameButton", "wait 2.1");

    /// <summary>
    /// The printed screen's line for that object, or null where it is not shown.
    /// </summary>
    protected static string Line(string name)
    {
        return Player.Show().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));
    }

    protected static string Scene() => SceneManager.GetActiveScene().name;

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
