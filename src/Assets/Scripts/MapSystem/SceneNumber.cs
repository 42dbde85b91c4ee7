/*
 * Holds this scene's map number and adds it once to UserData_WorldMap's visited maps.
 */
using UnityEngine;

public class SceneNumber : Singleton<SceneNumber>
{
    [Tooltip("이 씬의 맵 번호 (MapInfomation.mapNumber)")]
    public int sceneNumber;

    // 씬에 들어올 때 방문한 맵으로 기록
    public void AddSceneNumber()
    {
        if (!Singleton<UserData_WorldMap>.Instance.CheckVisitMap(sceneNumber))
        {
            Singleton<UserData_WorldMap>.Instance.playerVisitMap.Add(sceneNumber);
        }
    }
}
