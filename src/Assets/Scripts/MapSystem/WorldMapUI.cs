/*
 * OnWarpWorldMap opens the map with the current scene's entry selected, stops player play and
 * registers CancelWorldMap with the back-button handler. OffWorldMap undoes those three steps.
 * While isOn, Update handles one input per frame in this order: right, left, up, down, confirm. An
 * arrow asks the selected MapInfomation for a neighbouring map number, and SelectMap moves only to
 * a listed, visited map. Cancelling also runs the function given on open.
 */
using UnityEngine;

// 월드맵: 워프게이트에서 열어, 방향키로 순간이동 가능한 방문한 맵을 고르고 확인키로 이동한다. 취소하면 닫는다.
public class WorldMapUI : Singleton<WorldMapUI>
{
    public delegate void CancelFunction();

    public GameObject worldMapObj;
    public MapInfomation[] mapInfos;
    [Tooltip("탐사율 계산에 쓰는 전체 맵 수")]
    public int n_MaxMapCount;

    public Color _SelectColor = Color.white;
    public Color _UnSelectColor = Color.gray;
    public Color _DetailSelectColor = Color.white;
    public Color _DetailUnSelectColor = Color.gray;

    public bool isOn;
    public int n_Selected;
    private CancelFunction cancelFunc;

    public void OnWarpWorldMap(CancelFunction _cancel)
    {
        cancelFunc = _cancel;
        worldMapObj.SetActive(true);

        n_Selected = 0;
        for (int i = 0; i < mapInfos.Length; i++)
        {
            mapInfos[i].InitMapIcon();
            mapInfos[i].UnSelectMapImg();
            // If no entry matches, entry 0 stays selected. If several match, the last one wins.
            if (mapInfos[i].mapNumber == Singleton<SceneNumber>.Instance.sceneNumber)
            {
                n_Selected = i;
            }
        }
        // Needs at least one entry in mapInfos, because an entry is always selected.
        mapInfos[n_Selected].SelectMapImg();

        Singleton<PlayerBase>.Instance.PlayingOff();
        Singleton<BackButtonActionScript>.Instance.SetExitFuntions(CancelWorldMap);
        isOn = true;
    }

    public void OffWorldMap()
    {
        Singleton<BackButtonActionScript>.Instance.RemovePop(CancelWorldMap);
        worldMapObj.SetActive(false);
        Singleton<PlayerBase>.Instance.PlayingOn();
        isOn = false;
    }

    void CancelWorldMap()
    {
        OffWorldMap();
        if (cancelFunc != null)
        {
            // cancelFunc is cleared before it runs, so a second cancel does not call it again, and
            // a callback that reopens the map keeps its new function.
            CancelFunction _func = cancelFunc;
            cancelFunc = null;
            _func();
        }
    }

    void Update()
    {
        if (!isOn)
        {
            return;
        }

        if (KeyMappingManager.InputRight_Down())
        {
            SelectMap(mapInfos[n_Selected].GetRightTeleportMap());
        }
        else if (KeyMappingManager.InputLeft_Down())
        {
            SelectMap(mapInfos[n_Selected].GetLeftTeleportMap());
        }
        else if (KeyMappingManager.InputUP_Down())
        {
            SelectMap(mapInfos[n_Selected].GetUpTeleportMap());
        }
        else if (KeyMappingManager.InputDown_Down())
        {
            SelectMap(mapInfos[n_Selected].GetDownTeleportMap());
        }
        else if (KeyMappingManager.InputPositive_Down())
        {
            mapInfos[n_Selected].TeleportAction();
        }
    }

    // 그 번호의 맵이 방문한 맵이면 선택을 옮긴다.
    void SelectMap(int _mapNumber)
    {
        for (int i = 0; i < mapInfos.Length; i++)
        {
            // E.g. right gives map 7: if entry 3 has mapNumber 7 and map 7 is visited, the
            // selection moves to entry 3. Otherwise nothing changes.
            if (mapInfos[i].mapNumber == _mapNumber && Singleton<UserData_WorldMap>.Instance.CheckVisitMap(_mapNumber))
            {
                mapInfos[n_Selected].UnSelectMapImg();
                n_Selected = i;
                mapInfos[n_Selected].SelectMapImg();
                return;
            }
        }
    }
}
