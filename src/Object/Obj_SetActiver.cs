/*
 * Shows or hides each GameObject in obj from a single b_Active state, either at once or by fading
 * one shared alpha. The fade covers every sprite, Ferr2D terrain, tilemap, UI image and
 * TextMeshPro component under each object, toggles its collider, and plays an FMOD one-shot when
 * it appears or disappears. b_Active is driven by PlayerFinder each frame for e_PlayerOn, or from
 * outside through Activer_True and Activer_False for e_Receiver. Start fills per-index caches that
 * run in parallel with obj. When isHideMask is set, the player-on case toggles the player's wall
 * mask and listed lights instead, and the visibility pass in Update is skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using TMPro;
using UnityEngine.UI;
using FMODUnity;

public class Obj_SetActiver : MonoBehaviour
{


    /// <summary>
    /// Fetched lazily by _Finder on first use.
    /// </summary>
    PlayerFinder mFinder;

    /// <summary>
    /// Recorded through UserData_WorldMap on each rising edge of b_Active in the e_PlayerOn case.
    /// </summary>
    public bool b_IsSecretArea = false;
    public int i_SecretAreaNumber;

    /// <summary>
    /// Update only acts on e_PlayerOn, and Activer_True and Activer_False only act on e_Receiver.
    /// Any other type leaves b_Active at whatever value it was given.
    /// </summary>
    public enum E_ActiverType
    {
        e_None,
        e_PlayerOn,
        e_Switch,
        e_Door,
        e_Receiver
    }

    /// <summary>
    /// Index i here matches index i in objCol, every component cache, SFX_Appear and SFX_Disappear.
    /// </summary>
    public GameObject[] obj;
    /// <summary>
    /// An entry is null where obj[i] has no Collider2D.
    /// </summary>
    Collider2D[] objCol;
    /// <summary>
    /// For each obj index, lists the components under that object whose colour SetAlpha rewrites.
    /// </summary>
    List<SpriteRenderer>[] objColorIsSprite;
    List<Ferr2DT_PathTerrain>[] objColorIsVertex;
    List<Tilemap>[] objColorIsTileMap;
    List<Image>[] objColorIsImg;
    List<TextMeshPro>[] objColorIsMeshPro;
    List<TextMeshProUGUI>[] objColorIsMeshUGUI;


    /// <summary>
    /// Unit colours with zero alpha, used by SetAlpha to rebuild a colour from its r, g and b while
    /// replacing only the alpha.
    /// </summary>
    Color ra = new Color(1, 0, 0, 0);
    Color ga = new Color(0, 1, 0, 0);
    Color ba = new Color(0, 0, 1, 0);

    public E_ActiverType e_Type = E_ActiverType.e_None;
    /// <summary>
    /// Whether the trigger is currently on. The visibility pass in Update reads it every frame.
    /// </summary>
    public bool b_Active;
    /// <summary>
    /// Together with b_SetTrueOnPlayer, decides whether an active trigger shows or hides the
    /// objects. For receivers it also flips which of Activer_True and Activer_False turns b_Active
    /// on.
    /// </summary>
    public bool b_SetTrueAtActive;
    public bool b_SetTrueOnPlayer;
    public bool b_SpriteAlphaChange;

    /// <summary>
    /// Read by OnEnable to set each object's active state, and by Start to choose an initial alpha
    /// of 1 or 0.
    /// </summary>
    public bool b_StartEnabled;

    /// <summary>
    /// A single alpha shared by every object in obj, so all of them fade in step.
    /// </summary>
    public float f_alpha;

    [Tooltip("투명도 변환 전용")]
    public float f_AlphaChangeSpeed;

    //Active 및 최종 alpha값 제한
    public bool b_UseCustomAlpha;
    /// <summary>
    /// When b_UseCustomAlpha is set, fading in stops increasing once f_alpha reaches or passes this
    /// value. It is not clamped, so it can end one step above it.
    /// </summary>
    public float f_AlphaChangeTo;



    [Header("벽 투시 하려면 체크")]
    public bool isHideMask;
    public float hideMaskMaxSize;
    [Header("비밀장소 입장시 BlackOut 하려면 체크")]
    public bool isHideBlackOut;
    [Header("비밀장소 입장시 해당장소에 Light가 있으면 넣기")]
    public TargetScaling[] lightObjects;
    [Header("비밀장소 입장시 해당장소에 SpotLight가 있으면 넣기")]
    public SpotlightMaskScript[] spotlightObjects;
    /// <summary>
    /// Guards the wall-mask calls so they run only once on entry and once on exit, not every frame.
    /// </summary>
    bool isInThisWall = false;

    //Obj1,Obj2.. 순서대로 작성
    [Header("Obj 위치에서 소리 나니까 제일 위에서 설정한 Obj 순서 맞춰서 넣기")]
    public string[] SFX_Appear;
    public string[] SFX_Disappear;

    public PlayerFinder _Finder
    {
        get
        {
            if (mFinder == null)
            {
                mFinder = GetComponent<PlayerFinder>();
            }
            return mFinder;
        }
    }

    // Use this for initialization
    void Start()
    {
        // A fresh array is built from obj's length, so the caches cover only the objects present
        // at Start.
        objCol=new Collider2D[obj.Length];

        for(int i=0;i<obj.Length;i++)
        {
            if(obj[i].GetComponent<Collider2D>())
            {
                objCol[i] = obj[i].GetComponent<Collider2D>();
            }
            else
            {
                objCol[i] = null;
            }
        }

        objColorIsSprite = new List<SpriteRenderer>[obj.Length];
        objColorIsVertex = new List<Ferr2DT_PathTerrain>[obj.Length];
        objColorIsTileMap = new List<Tilemap>[obj.Length];
        objColorIsImg = new List<Image>[obj.Length];
        objColorIsMeshPro = new List<TextMeshPro>[obj.Length];
        objColorIsMeshUGUI = new List<TextMeshProUGUI>[obj.Length];

        //obj 초기화
        for (int i=0;i<obj.Length;i++)
        {
            objColorIsSprite[i] = new List<SpriteRenderer>();
            objColorIsVertex[i] = new List<Ferr2DT_PathTerrain>();
            objColorIsTileMap[i] = new List<Tilemap>();
            objColorIsImg[i] = new List<Image>();
            objColorIsMeshPro[i] = new List<TextMeshPro>();
            objColorIsMeshUGUI[i] = new List<TextMeshProUGUI>();

            // Collects matching components on obj[i] and its children. Each cache keeps only the
            // non-null results.
            for (int k=0;k<obj[i].GetComponentsInChildren<SpriteRenderer>().Length;k++)
            {
                if(obj[i].GetComponentsInChildren<SpriteRenderer>()[k])
                {
                    objColorIsSprite[i].Add(obj[i].GetComponentsInChildren<SpriteRenderer>()[k]);
                }
            }

            for(int k = 0; k < obj[i].GetComponentsInChildren<Ferr2DT_PathTerrain>().Length; k++)
            {
                if (obj[i].GetComponentsInChildren<Ferr2DT_PathTerrain>()[k])
                {
                    objColorIsVertex[i].Add(obj[i].GetComponentsInChildren<Ferr2DT_PathTerrain>()[k]);
                }
            }

            for(int k=0;k<obj[i].GetComponentsInChildren<Tilemap>().Length;k++)
            {
                if (obj[i].GetComponentsInChildren<Tilemap>()[k])
                {
                    objColorIsTileMap[i].Add(obj[i].GetComponentsInChildren<Tilemap>()[k]);
                }
            }

            for(int k=0; k < obj[i].GetComponentsInChildren<Image>().Length; k++)
            {
                if (obj[i].GetComponentsInChildren<Image>()[k])
                {
                    objColorIsImg[i].Add(obj[i].GetComponentsInChildren<Image>()[k]);
                }
            }

            for(int k=0;k<obj[i].GetComponentsInChildren<TextMeshPro>().Length;k++)
            {
                if (obj[i].GetComponentsInChildren<TextMeshPro>()[k])
                {
                    objColorIsMeshPro[i].Add(obj[i].GetComponentsInChildren<TextMeshPro>()[k]);
                }
            }

            for(int k=0;k<obj[i].GetComponentsInChildren<TextMeshProUGUI>().Length;k++)
            {
                if (obj[i].GetComponentsInChildren<TextMeshProUGUI>()[k])
                {
                    objColorIsMeshUGUI[i].Add(obj[i].GetComponentsInChildren<TextMeshProUGUI>()[k]);
                }
            }
        }

        // Applies the starting alpha to every object, 1 when b_StartEnabled is set and 0
        // otherwise.
        if (b_SpriteAlphaChange)
        {
            for(int i = 0; i < obj.Length; i++)
            {
                if (b_StartEnabled)
                {
                    f_alpha = 1;
                }
                else
                {
                    f_alpha = 0;
                }

                SetAlpha(i);
            }
        }
    }

    /// <summary>
    /// Runs each time this component is enabled and resets every object's active state to
    /// b_StartEnabled. It does not reset f_alpha.
    /// </summary>
    private void OnEnable()
    {
        for(int i=0;i< obj.Length;i++)
        {
            if (b_StartEnabled)
            {
                obj[i].SetActive(true);
            }
            else
            {
                obj[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (e_Type)
        {
            case E_ActiverType.e_PlayerOn:
                // The player state is polled every frame, so leaving the area drops b_Active back
                // to false right away.
                if (_Finder.b_isPlayerOn)
                {
                    if (isHideMask && !isInThisWall)
                    {
                        Singleton<PlayerBase>.Instance.OnOffWallMask(true, isHideBlackOut, hideMaskMaxSize);
                        for (int j = 0; j < lightObjects.Length; j++)
                        {
                            lightObjects[j].OnObject();
                        }
                        for (int j = 0; j < spotlightObjects.Length; j++)
                        {
                            spotlightObjects[j].OnObject();
                        }
                        isInThisWall = true;
                    }
                    // This branch runs on the false-to-true edge. Because leaving sets b_Active
                    // false again, each fresh entry calls AddSecretArea again.
                    if (!b_Active)
                    {
                        //단 한번 True상태일때 작동하기 위해 bool을 통해 업적을 추가합니다.
                        if (b_IsSecretArea)
                        {
                            Singleton<UserData_WorldMap>.Instance.AddSecretArea(i_SecretAreaNumber);
                        }
                        b_Active = true;
                    }
                }
                else
                {
                    if (isHideMask && isInThisWall)
                    {
                        Singleton<PlayerBase>.Instance.OnOffWallMask(false, isHideBlackOut, hideMaskMaxSize);
                        for (int j = 0; j < lightObjects.Length; j++)
                        {
                            lightObjects[j].OffObject();
                        }
                        for (int j = 0; j < spotlightObjects.Length; j++)
                        {
                            spotlightObjects[j].OffObject();
                        }
                        isInThisWall = false;
                    }
                    b_Active = false;
                }
                break;
            default:
                break;
        }

        // With isHideMask set, the objects in obj are never shown, hidden or faded by Update.
        if (!isHideMask)
        {
            // The alpha is snapshotted before the loop so every index steps from the same value,
            // even though SetAlpha writes the shared f_alpha inside it.
            float f_PrevAlpha = f_alpha;
            if (b_Active)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    if (b_SpriteAlphaChange)
                    {
                        // Active with a show flag means fade in and play the appear sound if the
                        // object was off.
                        if (b_SetTrueOnPlayer || b_SetTrueAtActive)
                        {
                            if (!obj[i].activeSelf)
                            {
                                PlayAudio(SFX_Appear, i);
                            }
                            obj[i].SetActive(true);

                            if (b_UseCustomAlpha)
                            {
                                // For example, with speed 2 and deltaTime 0.02, alpha rises 0.04
                                // per frame, taking 25 frames to go from 0 to 1.
                                if (f_PrevAlpha < f_AlphaChangeTo)
                                {
                                    f_alpha = f_PrevAlpha + Time.deltaTime * f_AlphaChangeSpeed;
                                    SetAlpha(i);
                                }
                                else
                                {
                                    // On this custom-target path the collider is only ever
                                    // enabled, never disabled, while fading in.
                                    if (objCol[i] != null)
                                    {
                                        objCol[i].enabled = true;
                                    }
                                }
                            }

                            else
                            {
                                // On the default path the collider stays off until alpha reaches
                                // 1, then alpha is snapped to exactly 1.
                                if (f_PrevAlpha < 1)
                                {
                                    if (objCol[i])
                                    {
                                        objCol[i].enabled = false;
                                    }
                                    f_alpha = f_PrevAlpha + Time.deltaTime * f_AlphaChangeSpeed;
                                    SetAlpha(i);
                                }
                                else
                                {
                                    if (objCol[i])
                                    {
                                        objCol[i].enabled = true;
                                    }
                                    f_alpha = 1;
                                    SetAlpha(i);
                                }
                            }
                        }
                        else
                        {
                            // Active without a show flag means fade out. The collider stays
                            // enabled while the alpha is still above 0.
                            if (f_PrevAlpha > 0)
                            {
                                f_alpha = f_PrevAlpha - Time.deltaTime * f_AlphaChangeSpeed;
                                SetAlpha(i);
                                if (objCol[i])
                                {
                                    objCol[i].enabled = true;
                                }
                            }
                            else
                            {
                                // Once alpha drops to 0 or below, it is snapped to 0, the collider
                                // is disabled, the disappear sound plays if the object was on, and
                                // the object is deactivated.
                                if (objCol[i])
                                {
                                    objCol[i].enabled = false;
                                }
                                f_alpha = 0;
                                SetAlpha(i);
                                if (obj[i].activeSelf)
                                {
                                    PlayAudio(SFX_Disappear, i);
                                }
                                obj[i].SetActive(false);
                            }
                        }
                    }
                    else if (b_SetTrueOnPlayer)
                    {
                        // Without alpha fading, the show flag toggles the object at once and plays
                        // the appear sound only on the off-to-on change.
                        if (!obj[i].activeSelf)
                        {
                            PlayAudio(SFX_Appear, i);
                        }
                        obj[i].SetActive(true);
                    }
                    else
                    {
                        // Active with no flags and no fading hides the object at once.
                        if (obj[i].activeSelf)
                        {
                            PlayAudio(SFX_Disappear, i);
                        }
                        obj[i].SetActive(false);
                    }
                }
            }
            else
            {
                // The inactive branch mirrors the active one: objects that showed on activation
                // now fade out or hide, and the others show.
                for (int i = 0; i < obj.Length; i++)
                {
                    if (b_SpriteAlphaChange)
                    {
                        // The object is kept active while it fades out, with its collider off. No
                        // disappear sound is played on this path.
                        if (b_SetTrueOnPlayer || b_SetTrueAtActive)
                        {
                            obj[i].SetActive(true);

                            if (objCol[i])
                            {
                                objCol[i].enabled = false;
                            }

                            if (f_PrevAlpha > 0)
                            {
                                f_alpha = f_PrevAlpha - Time.deltaTime * f_AlphaChangeSpeed;
                                SetAlpha(i);
                            }
                            else
                            {
                                obj[i].SetActive(false);
                                // When the alpha is already exactly 0, SetAlpha is skipped. When
                                // it stepped below 0, the alpha is snapped back to 0.
                                if (f_PrevAlpha != 0)
                                {
                                    f_alpha = 0;
                                    SetAlpha(i);
                                }
                            }
                        }
                        else
                        {
                            // Inactive without a show flag fades the object in. The collider is
                            // disabled at the start of each frame and re-enabled in the same frame
                            // once the target alpha is reached.
                            if (!obj[i].activeSelf)
                            {
                                PlayAudio(SFX_Appear, i);
                            }
                            obj[i].SetActive(true);

                            if (objCol[i])
                            {
                                objCol[i].enabled = false;
                            }

                            if (b_UseCustomAlpha)
                            {
                                if (f_PrevAlpha < f_AlphaChangeTo)
                                {
                                    f_alpha = f_PrevAlpha + Time.deltaTime * f_AlphaChangeSpeed;
                                    SetAlpha(i);
                                }
                                else
                                {
                                    if (objCol[i])
                                    {
                                        objCol[i].enabled = true;
                                    }
                                }
                            }

                            else
                            {
                                if (f_PrevAlpha < 1)
                                {
                                    f_alpha = f_PrevAlpha + Time.deltaTime * f_AlphaChangeSpeed;
                                    SetAlpha(i);
                                }
                                else
                                {
                                    if (objCol[i])
                                    {
                                        objCol[i].enabled = true;
                                    }
                                    f_alpha = 1;
                                    SetAlpha(i);
                                }
                            }
                        }

                    }
                    else if (b_SetTrueOnPlayer)
                    {
                        // Inactive with b_SetTrueOnPlayer and no fading hides the object at once,
                        // with the disappear sound on the on-to-off change.
                        if (obj[i].activeSelf)
                        {
                            PlayAudio(SFX_Disappear, i);
                        }
                        obj[i].SetActive(false);
                    }
                    else
                    {
                        // Inactive with no flags and no fading shows the object at once.
                        if (!obj[i].activeSelf)
                        {
                            PlayAudio(SFX_Appear, i);
                        }
                        obj[i].SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds each cached colour as (r, g, b, f_alpha), since Color.black contributes only alpha.
    /// For example, (0.5, 0.2, 1, 0.3) with f_alpha 0.8 becomes (0.5, 0.2, 1, 0.8).
    /// </summary>
    void SetAlpha(int i)
    {
        for (int k = 0; k < objColorIsSprite[i].Count; k++)
        {
            objColorIsSprite[i][k].color = ra * objColorIsSprite[i][k].color.r +
                                               ga * objColorIsSprite[i][k].color.g +
                                               ba * objColorIsSprite[i][k].color.b +
                                                     Color.black * f_alpha;
        }

        for (int k = 0; k < objColorIsVertex[i].Count; k++)
        {
            objColorIsVertex[i][k].vertexColor = ra * objColorIsVertex[i][k].vertexColor.r +
                                                     ga * objColorIsVertex[i][k].vertexColor.g +
                                                     ba * objColorIsVertex[i][k].vertexColor.b +
                                                           Color.black * f_alpha;
            // For Ferr2D terrain, ChangeColor is called after each vertexColor assignment.
            objColorIsVertex[i][k].ChangeColor();
        }

        for (int k = 0; k < objColorIsTileMap[i].Count; k++)
        {
            objColorIsTileMap[i][k].color = ra * objColorIsTileMap[i][k].color.r +
                                                ga * objColorIsTileMap[i][k].color.g +
                                                ba * objColorIsTileMap[i][k].color.b +
                                                      Color.black * f_alpha;
        }

        for (int k = 0; k < objColorIsImg[i].Count; k++)
        {
            objColorIsImg[i][k].color = ra * objColorIsImg[i][k].color.r +
                                            ga * objColorIsImg[i][k].color.g +
                                            ba * objColorIsImg[i][k].color.b +
                                                  Color.black * f_alpha;
        }

        for (int k = 0; k < objColorIsMeshPro[i].Count; k++)
        {
            objColorIsMeshPro[i][k].color = ra * objColorIsMeshPro[i][k].color.r +
                                                ga * objColorIsMeshPro[i][k].color.g +
                                                ba * objColorIsMeshPro[i][k].color.b +
                                                      Color.black * f_alpha;
        }

        for (int k = 0; k < objColorIsMeshUGUI[i].Count; k++)
        {
            objColorIsMeshUGUI[i][k].color = ra * objColorIsMeshUGUI[i][k].color.r +
                                                 ga * objColorIsMeshUGUI[i][k].color.g +
                                                 ba * objColorIsMeshUGUI[i][k].color.b +
                                                       Color.black * f_alpha;
        }
    }

    /// <summary>
    /// Only receivers react. b_Active becomes b_SetTrueAtActive, so a receiver with that flag off
    /// turns on when told false.
    /// </summary>
    public void Activer_True()
    {
        if (e_Type == E_ActiverType.e_Receiver)
        {
            if (b_SetTrueAtActive)
            {
                b_Active = true;
            }
            else
            {
                b_Active = false;
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Does the inverse of Activer_True for receivers, setting b_Active to the opposite of
    /// b_SetTrueAtActive.
    /// </summary>
    public void Activer_False()
    {
        if (e_Type == E_ActiverType.e_Receiver)
        {
            if (b_SetTrueAtActive)
            {
                b_Active = false;
            }
            else
            {
                b_Active = true;
            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Plays the FMOD event path at the object's position. It does nothing if the array is null,
    /// shorter than the index requires, or the entry is null or empty.
    /// </summary>
    public void PlayAudio(string[] str_SFXtoPlayLoc, int _objno)
    {
        if (str_SFXtoPlayLoc != null && str_SFXtoPlayLoc.Length > _objno)
        {
            if (str_SFXtoPlayLoc[_objno] != null && str_SFXtoPlayLoc[_objno] != string.Empty)
            {
                RuntimeManager.PlayOneShot(str_SFXtoPlayLoc[_objno], obj[_objno].gameObject.transform.position);
            }
        }
    }
}
