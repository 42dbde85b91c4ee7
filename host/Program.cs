using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the game and runs its frames. Standard input, a line each: "KEY FRAMES" holds a KeyCode for that
// many frames, "FRAMES" runs idle frames. The start path (logo, then title) runs first; Quit in the game ends it.
public static class Program
{
    public const int StartPathFrames = 600;

    public static int Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("HOST_STACKS") == "1")
            Application.logMessageReceived += (text, stack, type) => { if (stack != "") Console.WriteLine(stack); };
        Scenes.Boot();
        RunStartPath();
        if (Console.IsInputRedirected) RunLines(Console.In);
        PlayerBase player = Singleton<PlayerBase>.Instance;
        Console.WriteLine("[end] scene " + SceneManager.GetActiveScene().name + ", frame " + Time.frameCount
            + (player != null && player.gameObject.activeInHierarchy ? ", player at " + player.transform.position : ""));
        Application.Quit();
        return 0;
    }

    // Runs frames until the title has been shown for a second (or the start path's frames are spent).
    public static void RunStartPath()
    {
        int titleFrames = 0;
        for (int i = 0; i < StartPathFrames && titleFrames < 60; i++)
        {
            EngineLoop.Step();
            if (SceneManager.GetActiveScene().name == Scenes.MainMenu) titleFrames++;
        }
    }

    // Runs the input's lines until it ends or the game quits (Application.Quit), where Unity's player would close.
    public static void RunLines(System.IO.TextReader input)
    {
        string line;
        while (!Application.isQuitting && (line = input.ReadLine()) != null) RunLine(line);
    }

    public static void RunLine(string line)
    {
        string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return;
        int frames;
        if (parts.Length == 1 && int.TryParse(parts[0], out frames))
        {
            EngineLoop.Run(frames);
            return;
        }
        KeyCode key;
        if (!Enum.TryParse(parts[0], true, out key) || parts.Length < 2 || !int.TryParse(parts[1], out frames))
        {
            Console.WriteLine("[input] not understood: " + line);
            return;
        }
        Input.SetKey(key, true);
        EngineLoop.Run(frames);
        Input.SetKey(key, false);
        EngineLoop.Step();
    }
}
