/*
 * Stores one target scene and hands it to callers as its int value. Init resets it to
 * SceneEnum.StartTutorial.
 */
using UnityEngine;

public class QuestLineManager : Singleton<QuestLineManager>
{
    public SceneEnum targetScene;

    public void Init()
    {
        targetScene = SceneEnum.StartTutorial;
    }

    public int GetTargetScene()
    {
        return (int)targetScene;
    }

    public void SetTargetScene(int _target)
    {
        targetScene = (SceneEnum)_target;
    }
}
