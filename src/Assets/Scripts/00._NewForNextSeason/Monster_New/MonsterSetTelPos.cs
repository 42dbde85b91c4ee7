/*
 * Holds an attack pattern number, an action number and scene teleport points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonsterSetTelPos : MonoBehaviour
{
    public int n_AttackPatternNo;
    public int n_AttackActionNo;
    public Transform[] TR_SceneTelPos;
}
