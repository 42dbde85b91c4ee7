/*
 * Debug helpers that jump to scenes, reset saved data, set every MonsterBase's HP to a fraction of
 * its max, kill all monsters, and give the player coins or points. Each public method works on its
 * own and goes through the shared singletons or a scene search.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class StaticDebug : MonoBehaviour
{
    [HideInInspector]
    public string str_ChNo;
    [HideInInspector]
    public string str_SceneNo;

    [Range(0, 1)]
    [HideInInspector]
    public float f_CurrentPercent;
    public bool b_SceneMoveRequested;


    
    void Start()
    {
        Debug.LogError("빌드할때 지워");
    }

    public void InitAll()
    {
        Singleton<StaticDataManager>.Instance.InitalAll();
    }
	/// <summary>
	/// A chapter argument longer than three characters is used as the full scene name. Otherwise
	/// the name is built from both arguments, so "2" and "3" load "Ch2_3".
	/// </summary>
	public void GoToScene (string _ChNo, string _SceneNo)
    {
        if (_ChNo.Length >3)
        {
            SceneLoader.loadScene(_ChNo);
        }
        else
        {
            SceneLoader.loadScene("Ch" + _ChNo + "_" + _SceneNo);
        }
    }

    /// <summary>
    /// _tochange is a fraction of max HP, truncated to an int: 0.5 on a monster with 75 max HP sets
    /// its current HP to 37.
    /// </summary>
    public void ChangeMonsterHP(float _tochange)
    {
        for (int i = 0; i< FindObjectsOfType<MonsterBase>().Length; i++)
        {
            int Tochange = (int)(_tochange * FindObjectsOfType<MonsterBase>()[i].n_MaxHP);

            FindObjectsOfType<MonsterBase>()[i].n_CurHP = Tochange;
        }
    }
    public void KillAll()
    {
        for(int i = 0; i < FindObjectsOfType<MonsterBase>().Length; i++)
        {
            FindObjectsOfType<MonsterBase>()[i].DeadByOuter();
        }
    }
    int tmpfugitive;

    public void CoinUp() { Singleton<PlayerBase>.Instance._Status.AddCurrentCoin(100); }
    public void SpecificpointUp() { Singleton<PlayerBase>.Instance._Status.AddCurrentSpecificPoint(1); }
}
