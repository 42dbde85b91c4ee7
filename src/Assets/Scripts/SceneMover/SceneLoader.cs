/*
 * loadScene switches scenes directly. loadScene_ToMainMenu first loads the empty scene, and a
 * one-time sceneLoaded handler then loads the stored next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneLoader
{
    public const string str_EmptyScene = "LoadEmptyScene";
    private static string str_NextScene;

    public static void loadScene(string _sceneName)
    {
        SceneManager.LoadScene(_sceneName);
    }

    public static void loadScene_ToMainMenu(string _sceneName)
    {
        str_NextScene = _sceneName;
        SceneManager.sceneLoaded += LoadNextAfterEmpty;
        SceneManager.LoadScene(str_EmptyScene);
    }

    private static void LoadNextAfterEmpty(Scene _scene, LoadSceneMode _mode)
    {
        // Ignores other scene loads, and unsubscribes before loading so the handler runs only
        // once.
        if (_scene.name != str_EmptyScene)
            return;
        SceneManager.sceneLoaded -= LoadNextAfterEmpty;
        SceneManager.LoadScene(str_NextScene);
    }
}
