/*
 * Each frame, shows every object in obj when the ability at index n_Skill is enabled in the
 * player's status data, and hides them all otherwise.
 */
using UnityEngine;

public class Tutorial_SkillEnabled : MonoBehaviour
{
    public GameObject[] obj;

    public int n_Skill;


    void Update()
    {
        if (Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled[n_Skill].b_Enabled)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                obj[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < obj.Length; i++)
            {
                obj[i].SetActive(false);
            }
        }
    }
}
