using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with the host example's scenes registered.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.Register();
    }

    /// <summary>Loads a scene as the game does and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Step();
        EngineHost.Step();
    }

    /// <summary>Runs host commands, one a line, as a player would type them.</summary>
    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    protected static T Get<T>(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
}
