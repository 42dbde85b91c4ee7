using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of the tests: each starts the game afresh, with its saves in a folder of its own.
public abstract class GameTest : IDisposable
{
    // PlayerData.b_AbilityEnabled indices (PlayerStatus.CheckAbility).
    protected const int Jump = 3, DownJump = 4, LandAttack = 5, JumpAttack = 6, ActiveSkill = 7, Roll = 8, Dash = 9,
        WallHold = 10, DoubleJump = 11, UseItem = 12, ChangeForm = 13, WaterWalk = 14, Carry = 15, SuperJump = 16,
        WallSuperDash = 17, BreakWall = 18;

    /// <summary>
    /// A fresh folder per test instance keeps one test's saves out of another's.
    /// </summary>
    protected readonly string saveFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.persistentDataPath = saveFolder;
        // A fixed seed makes random picks repeat from run to run.
        UnityEngine.Random.InitState(1);
    }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }
    protected static PlayerBase Player { get { return Singleton<PlayerBase>.Instance; } }

    // Holds a key for some frames, then lets it go (one more frame sees it released).
    protected static void Press(KeyCode key, int frames = 1)
    {
        Input.SetKey(key, true);
        EngineLoop.Run(frames);
        Input.SetKey(key, false);
        EngineLoop.Step();
    }

    // Starts the game, chooses New Game on the title and runs until the player takes input in the first stage.
    protected static void NewGame()
    {
        Scenes.Boot();
        Program.RunStartPath();
        Press(KeyCode.Z);
        // The 600-frame cap stops a stalled start from hanging. The caller's asserts catch it.
        for (int i = 0; i < 600 && !(ActiveScene == Scenes.FirstStage && Singleton<FadeCanvas>.Instance.b_StartOperation && Player.b_CanGetInput); i++)
            EngineLoop.Step();
    }

    // Runs some frames' work and counts the errors and exceptions it logs.
    protected static int ErrorsLogged(Action run)
    {
        int errors = 0;
        // Only errors and exceptions count; warnings and plain logs do not.
        Application.LogCallback count = (text, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors++; };
        Application.logMessageReceived += count;
        run();
        // Unhooked so later logs are not counted into this run.
        Application.logMessageReceived -= count;
        return errors;
    }

    public void Dispose()
    {
        // The engine is reset before the folder is deleted. An IOException is ignored so cleanup
        // never fails a test.
        EngineLoop.Reset();
        try { System.IO.Directory.Delete(saveFolder, true); } catch (System.IO.IOException) { }
    }
}
