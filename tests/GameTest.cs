using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: each starts the game afresh, with its saves in a folder of its own.
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.persistentDataPath = saveFolder;
    }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    public void Dispose()
    {
        EngineLoop.Reset();
        try { System.IO.Directory.Delete(saveFolder, true); } catch (System.IO.IOException) { }
    }
}
