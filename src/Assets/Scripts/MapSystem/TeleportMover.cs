/*
 * MoveTeleport stores the target, blocks input and stops the player, then starts a fade-out.
 * LoadTargetScene is passed to the fade as its callback; it hands the start position to
 * StaticDataManager and then loads the scene.
 */
using UnityEngine;

// 맵/워프게이트에서 다른 씬의 시작위치로 순간이동
public class TeleportMover : Singleton<TeleportMover>
{
    public int n_TargetStartPos;
    public string str_TargetSceneName;

    public void MoveTeleport(int _startPos, string _sceneName)
    {
        n_TargetStartPos = _startPos;
        str_TargetSceneName = _sceneName;

        Singleton<PlayerBase>.Instance.BlockInPut();
        Singleton<PlayerBase>.Instance._Mover.StopMoving();
        Singleton<FadeCanvas>.Instance.PlayFadeOut_UseFunc(LoadTargetScene);
    }

    void LoadTargetScene()
    {
        Singleton<StaticDataManager>.Instance.n_StartPos = n_TargetStartPos;
        SceneLoader.loadScene(str_TargetSceneName);
    }
}
