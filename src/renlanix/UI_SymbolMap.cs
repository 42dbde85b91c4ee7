/*
 * Shows and hides a map panel from which the player teleports: MoveScene passes TeleportMover the
 * start position and scene name stored at the same index. Both opening and closing resume time and
 * put the player back in play after 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 이동할 Seen의 Startposition & SceneName을 Array로 찜하기
/// 맵에 나타난 Scene의 개수만큼 찜해두기.
/// </summary>

public class UI_SymbolMap : Singleton<UI_SymbolMap> {

    public GameObject SymbolMap;
    public bool isOn;
    public string[] str_MoveSceneName;
    public int[] n_StartPos;
    public bool[] b_Actived;
    /// <summary>
    /// _MoveSceneData must be a valid index into both arrays, which are read as pairs and so need
    /// equal length.
    /// </summary>
    public void MoveScene(int _MoveSceneData)
    {
        Singleton<TeleportMover>.Instance.MoveTeleport(n_StartPos[_MoveSceneData], str_MoveSceneName[_MoveSceneData]);
    }
    #region PlayingOn

    IEnumerator PlayingOnCoroutine()
    {

        yield return new WaitForSeconds(0.1f);
        Singleton<PlayerBase>.Instance.PlayingOn();
    }
    #endregion
    /// <summary>
    /// The back-button exit is registered even without a PlayerBase instance, but OffSymbolMap
    /// removes it only when one exists.
    /// </summary>
    public void OnSymbolMap()
    {

        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(this.OffSymbolMap);
        SymbolMap.SetActive(true);
        if (Singleton<TimeManager>.Instance)
        {
            Singleton<TimeManager>.Instance.ResumePlay();
        }
        if (Singleton<PlayerBase>.Instance)
        {
            StartCoroutine(PlayingOnCoroutine());
        }

        isOn = true;
    }
    public void OffSymbolMap()
    {
        SymbolMap.SetActive(false);

        if (Singleton<TimeManager>.Instance)
        {
            Singleton<TimeManager>.Instance.ResumePlay();
        }
        if (Singleton<PlayerBase>.Instance)
        {
            Singleton<BackButtonActionScript>.Instance.RemovePop(this.OffSymbolMap);
            StartCoroutine(PlayingOnCoroutine());
        }
        isOn = false;
    }
}
