/*
 * Represents one cell of the world map: its number, its neighbours in each direction, its teleport
 * target scene and its icon images. InitMapIcon chooses a box or detailed look depending on
 * whether MapSellerManager records the chapter's detail map. It shows the cell only once
 * UserData_WorldMap records a visit, and marks secret areas, walls, runners and tombs from
 * UserData_WorldMap, ObjectManager and Manager_NPCProgress. SelectMapImg and UnSelectMapImg
 * recolour the cell from WorldMapUI, and TeleportAction sends the player to this cell's scene.
 */
using Gcaseres.SpriteAlphaMask.Core.Components;
using UnityEngine;
using UnityEngine.UI;

public class MapInfomation : MonoBehaviour
{
    public int mapNumber = 0;
    public bool haveBoss = false;
    public bool haveSavePoint = false;
    public bool isTeleportPossible = false;

    public int rightMap = 0;
    public int rightTeleportMap = 0;
    public int rightMapNotOpen = 0;

    public int leftMap = 0;
    public int leftTeleportMap = 0;
    public int leftMapNotOpen = 0;

    public int upMap = 0;
    public int upTeleportMap = 0;
    public int upMapNotOpen = 0;

    public int downMap = 0;
    public int downTeleportMap = 0;
    public int downMapNotOpen = 0;

    public GameObject teleportImgObj = null;
    public GameObject bossImgObj = null;
    public GameObject savePointObj = null;

    /// <summary>
    /// SceneName and sceneStartPos are what the parameterless TeleportAction passes to
    /// TeleportMover.MoveTeleport.
    /// </summary>
    public string SceneName = "";
    public int sceneStartPos = 0;//신 로딩시 이동할 위치

    public GameObject imgsObj = null;

    //eidt mode
    public Image mainImg = null;
    public Shadow mainImgsShadow = null;
    public GameObject nonDetailObj = null;
    public GameObject detailObj = null;
    public Sprite detailSprite;
    public Sprite boxSprite;

    public BoxMapOutline boxOutline;

    /// <summary>
    /// These are parallel arrays: position i of an index or id array drives the image or object at
    /// position i of its partner. Each index array must not be longer than its partner, or the
    /// loops below throw.
    /// </summary>
    public int[] secretDoorIndex;
    public GameObject[] secretDoor;

    public int[] ia_SecretAreaIndex;
    public Image[] secretAreaImgs;

    public Image[] polishingImgs;

    public int[] ia_AideWallIndex;
    public Image[] img_AideWall;

    public int[] ia_RunnderID;
    public Image[] Img_Runners;

    public int[] ia_PointTombID;
    public Image[] Img_PointTomb;


    /// <summary>
    /// These editor helpers switch the look without reading saved progress, and unlike the runtime
    /// switches they also set mainImg's colour.
    /// </summary>
    public void EDITOR_OnOffBoxMap()
    {
        mainImg.color = Color.black;
        mainImg.sprite = boxSprite;

        detailObj.SetActive(false);
        nonDetailObj.SetActive(true);
    }

    public void EDITOR_OnOffDetailMap()
    {
        mainImg.color = Color.white;
        mainImg.sprite = detailSprite;

        detailObj.SetActive(true);
        nonDetailObj.SetActive(false);
    }

    /// <summary>
    /// Requires a child "Imgs" holding "MapImg", "NonDetail" and "Detail". Transform.Find returns
    /// null for a missing child, so the chained call after it throws.
    /// </summary>
    public void EDITOR_GetSomeObj()
    {
        mainImg = transform.Find("Imgs").Find("MapImg").GetComponent<Image>();
        mainImgsShadow = mainImg.gameObject.GetComponent<Shadow>();
        nonDetailObj = transform.Find("Imgs").Find("NonDetail").gameObject;
        detailObj = transform.Find("Imgs").Find("Detail").gameObject;
    }

    /// <summary>
    /// In the detailed look: a secret-area image is hidden once that area is visited. A wall icon
    /// shows the broken sprite once ObjectManager records the wall destroyed. A runner icon is
    /// hidden once CheckRunnerFugitiveOrReceive is true, and a tomb icon once that NPC's progress
    /// is non-zero.
    /// </summary>
    void ChangeBoxToDetail()
    {
        mainImg.sprite = detailSprite;
        nonDetailObj.SetActive(false);
        detailObj.SetActive(true);

        // When the two secret-area arrays differ in length, an error is logged and those images
        // keep their previous state. The loops after this one index their image arrays by position
        // without comparing lengths.
        if (secretAreaImgs.Length == ia_SecretAreaIndex.Length)
        {
            for (int ii = 0; ii < ia_SecretAreaIndex.Length; ii++)
            {
                if (UserData_WorldMap.Instance.CheckVisitSecretArea(ia_SecretAreaIndex[ii]) == true)
                {
                    secretAreaImgs[ii].enabled = false;
                }
                else
                {
                    secretAreaImgs[ii].enabled = true;
                }
            }
        }
        else
        {
            Debug.LogError("세팅확인");
        }


        for (int ii = 0; ii < ia_AideWallIndex.Length; ii++)
        {
            if (ObjectManager.Instance.CheckDestroyObject(ia_AideWallIndex[ii]) == true)
            {
                img_AideWall[ii].sprite = SpriteManager.Instance.spr_WorldMap_AideBrokenWall;
            }
            else
            {
                img_AideWall[ii].sprite = SpriteManager.Instance.spr_WorldMap_AideWall;
            }

        }


        for (int ii = 0; ii < ia_RunnderID.Length; ii++)
        {
            if (UserData_WorldMap.Instance.CheckRunnerFugitiveOrReceive(ia_RunnderID[ii]) == true)
            {
                Img_Runners[ii].enabled = false;
            }
            else
            {
                Img_Runners[ii].enabled = true;
            }
        }

        for (int ii = 0; ii < ia_PointTombID.Length; ii++)
        {
            // The tomb id is used directly as an index into NpcProgress, so every id must be a
            // valid index there.
            if (Manager_NPCProgress.Instance.NpcProgress[ia_PointTombID[ii]].n_NPCProgress != 0)
            {
                Img_PointTomb[ii].enabled = false;
            }
            else
            {
                Img_PointTomb[ii].enabled = true;
            }
        }


        if (boxOutline != null) boxOutline.OffOutlines();

    }

    /// <summary>
    /// Secret doors are handled only when a BoxMapOutline is assigned. Each door is hidden first,
    /// then shown if its map has been visited. Without an outline the doors keep whatever state
    /// they had.
    /// </summary>
    void ChangeDetailToBox()
    {
        mainImg.sprite = boxSprite;
        nonDetailObj.SetActive(true);
        detailObj.SetActive(false);

        if (boxOutline != null)
        {
            boxOutline.OnOutlines();

            for (int ii = 0; ii < secretDoorIndex.Length; ii++)
            {
                secretDoor[ii].SetActive(false);
                if (UserData_WorldMap.Instance.CheckVisitMap(secretDoorIndex[ii]) == true)
                {
                    secretDoor[ii].SetActive(true);
                }
            }
        }
    }



    /// <summary>
    /// The chapter index comes from the mapNumber field. Examples: 512 gives 512/100 - 1 = 4, 3012
    /// and 3171 give 2, 3 gives 1, 1, 2 and 4 give 0, and any other number below 100 gives -1.
    /// </summary>
    public int GetDetailIndex(int _mapNumber)
    {
        if (mapNumber != 3012 && mapNumber != 3171 && mapNumber / 100 >= 1)
        {
            return mapNumber / 100 - 1;
        }
        else if (mapNumber == 3012 || mapNumber == 3171)
        {   //성직자 사냥터 ==2
            return 2;
        }
        else if(mapNumber == 3)//시작의 방 == 1
        {
            return 1;
        }
        else if (mapNumber == 1|| mapNumber == 4 || mapNumber == 2)//무너진 수도원 공용맵
        {
            return 0;
        }
        else
        {
            return -1;
        }

    }


    /// <summary>
    /// For chapter -1 the box or detail look and the save-point icon are left untouched, while
    /// visibility and the teleport icon are still updated.
    /// </summary>
    public void InitMapIcon()
    {
        int detailIndex = GetDetailIndex(mapNumber);



        if(detailIndex != -1)
        {
            if (MapSellerManager.Instance.CheckChapterDetail(detailIndex) == true)
            {
                ChangeBoxToDetail();
            }
            else
            {
                ChangeDetailToBox();
            }
        }


        // Uses activeSelf, so the teleport and save-point icons below copy this object's own flag
        // whatever the state of its parents.
        imgsObj.SetActive(UserData_WorldMap.Instance.CheckVisitMap(mapNumber));



        if (teleportImgObj != null)
        {
            teleportImgObj.SetActive(imgsObj.activeSelf);
        }

        if(savePointObj != null && detailIndex != -1)
        {
            if (MapSellerManager.Instance.CheckChapterDetail(detailIndex) == true)
            {
                savePointObj.SetActive(imgsObj.activeSelf);
            }
            else
            {
                savePointObj.SetActive(false);
            }
        }

    }


    /// <summary>
    /// A detailed chapter recolours the main, secret-area and polishing images with the detail
    /// colour, while a box chapter recolours only mainImg. A cell with chapter -1 keeps its colours
    /// and updates only its outline.
    /// </summary>
    public void SelectMapImg()
    {
        int detailIndex = GetDetailIndex(mapNumber);

        if (detailIndex != -1)
        {
            if (MapSellerManager.Instance.CheckChapterDetail(detailIndex) == true)
            {
                mainImg.color = WorldMapUI.Instance._DetailSelectColor;

                for (int ii = 0; ii < secretAreaImgs.Length; ii++)
                {

                    secretAreaImgs[ii].color = WorldMapUI.Instance._DetailSelectColor;
                }

                for (int ii = 0; ii < polishingImgs.Length; ii++)
                {


                    polishingImgs[ii].color = WorldMapUI.Instance._DetailSelectColor;
                }
            }
            else
            {
                mainImg.color = WorldMapUI.Instance._SelectColor;
            }
        }

        if (boxOutline != null) boxOutline.SelectOutline();
    }

    /// <summary>
    /// Mirrors SelectMapImg with the unselect colours, so calling the pair in turn restores the
    /// colours for the same look.
    /// </summary>
    public void UnSelectMapImg()
    {
        int detailIndex = GetDetailIndex(mapNumber);

        if (detailIndex != -1)
        {
            if (MapSellerManager.Instance.CheckChapterDetail(detailIndex) == true)
            {
                mainImg.color = WorldMapUI.Instance._DetailUnSelectColor;

                for (int ii = 0; ii < secretAreaImgs.Length; ii++)
                {

                    secretAreaImgs[ii].color = WorldMapUI.Instance._DetailUnSelectColor;
                }

                for (int ii = 0; ii < polishingImgs.Length; ii++)
                {


                    polishingImgs[ii].color = WorldMapUI.Instance._DetailUnSelectColor;
                }
            }
            else
            {
                mainImg.color = WorldMapUI.Instance._UnSelectColor;
            }
        }

        if (boxOutline != null) boxOutline.UnSelectOutlines();
    }

    public int GetRightMap()
    {
        return rightMap;
    }

    public int GetRightTeleportMap()
    {
        return rightTeleportMap;
    }

    public int GetRightMapNotOpen()
    {
        return rightMapNotOpen;
    }

    public int GetLeftMap()
    {
        return leftMap;
    }

    public int GetLeftTeleportMap()
    {
        return leftTeleportMap;
    }

    public int GetLeftMapNotOpen()
    {
        return leftMapNotOpen;
    }

    public int GetUpMap()
    {
        return upMap;
    }

    public int GetUpTeleportMap()
    {
        return upTeleportMap;
    }

    public int GetUpMapNotOpen()
    {
        return upMapNotOpen;
    }

    public int GetDownMap()
    {
        return downMap;
    }

    public int GetDownTeleportMap()
    {
        return downTeleportMap;
    }

    public int GetDownMapNotOpen()
    {
        return downMapNotOpen;
    }

    public void SelectAction()
    {
    }

    /// <summary>
    /// Does nothing when the player is already in this map or the cell does not allow teleporting.
    /// Otherwise it starts the move and then closes the world map.
    /// </summary>
    public void TeleportAction()
    {
        if(SceneNumber.Instance.sceneNumber != mapNumber && isTeleportPossible)
        {
            TeleportMover.Instance.MoveTeleport(sceneStartPos, SceneName);
            WorldMapUI.Instance.OffWorldMap();
        }
    }

    /// <summary>
    /// Same checks as the overload above, but uses the caller's start position in place of
    /// sceneStartPos.
    /// </summary>
    public void TeleportAction(int _StartPos)
    {
        if (SceneNumber.Instance.sceneNumber != mapNumber && isTeleportPossible)
        {
            TeleportMover.Instance.MoveTeleport(_StartPos, SceneName);
            WorldMapUI.Instance.OffWorldMap();
        }
    }
}
