using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, in the menu, and drives it with the host's commands.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Output);
        UnityPurchasing.PaysPurchases = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Program.Start(null);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    protected static GameObject Find(string path) => Program.Find(path);
    protected static T Get<T>(string path) => Program.Find(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static bool Shown(string path) => Program.Find(path).activeInHierarchy;
    protected static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected string Log => Output.ToString();
    protected static GameData Data => GameDataHandler.Instance.GameData;
    protected static GlobalVariables Globals => GlobalVariables.Instance;

    /// <summary>
    /// Goes to a scene the way the game does: through the Loading scene.
    /// </summary>
    protected static void Load(string scene)
    {
        Globals.NextSceneToLoad = scene;
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneNames.Loading);
        Run("wait 0.1");
    }
}
