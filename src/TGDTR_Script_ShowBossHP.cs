/*
 * Turns itself off on enable unless the parent monster is a boss flagged as skill-damaged. Each
 * frame it mirrors the monster's facing and, when health changes, shifts CurrentHP by the fraction
 * of health lost.
 */
using UnityEngine;
using FMODUnity;

public class ShowBossHP : MonoBehaviour
{
    public MonsterBase monster;

    public int n_MaxHP;
    public int n_CurrentHP;
    public float f_Rate;
    public GameObject CurrentHP;

    private void init()
    {
        n_MaxHP = 0;
        n_CurrentHP = 0;
        f_Rate = 0;
    }

    void OnEnable()
    {
        if (monster == null)
        {
            // Searches this object and its parents when no monster is assigned.
            monster = GetComponentInParent<MonsterBase>();
        }

        if (monster == null)
        {
            // With no monster the bar stays active, and Update does nothing.
            return;
        }
        else
        {
            if (!(monster.b_isBossMonster && monster.b_isSkillDamaged))
            {
                this.gameObject.SetActive(false);
            }
        }

    }
    void OnDisable()
    {
    }

    void Update()
    {
        if (monster != null)
        {
            // Faces 180 degrees about Y while facing right and zero otherwise, setting the angle
            // only when it differs.
            if (monster._Mover.b_isFacingRight)
            {
                if (this.gameObject.transform.eulerAngles.y != 180)
                {
                    this.gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
                }
            }

            if (!monster._Mover.b_isFacingRight)
            {
                if (this.gameObject.transform.eulerAngles.y != 0)
                {
                    this.gameObject.transform.eulerAngles = Vector3.zero;
                }
            }



            // Recomputes only on change, so 30 of 120 HP gives a rate of 0.25 and an x offset of
            // 0.75.
            if (n_CurrentHP != monster.n_CurHP)
            {
                n_MaxHP = monster.n_MaxHP;
                n_CurrentHP = monster.n_CurHP;
                f_Rate = (float)n_CurrentHP / (float)n_MaxHP;

                Debug.Log(f_Rate + "/" + n_CurrentHP + "/" + n_MaxHP);

                CurrentHP.transform.localPosition = new Vector2(1 - f_Rate, 0);
            }
        }
    }
}
