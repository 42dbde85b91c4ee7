/*
 * Serializable colour paired with a scene name and a flag to use it.
 */
using UnityEngine;

[System.Serializable]
public struct EffColorSet
{
    public bool b_useChangeBySceneName;
    public string str_SceneName;
    public Color color;
}
