/*
 * Turns on every GameObject in Shooter when a matching collider touches this trigger, and turns
 * them all off when a matching collider leaves. b_onlyAtEnter picks whether matches are checked
 * once in OnTriggerEnter2D or on every physics step in OnTriggerStay2D, while OnTriggerExit2D
 * checks in either mode. All three callbacks repeat the same match rules, so a change to one rule
 * has to be copied into all three. One collider can satisfy several rules and call Shoot or
 * Disable more than once, which does nothing extra because both only touch objects not already in
 * the target state.
 */
using UnityEngine;

public class LayerTriggeredShooter : MonoBehaviour
{
    /// <summary>
    /// When true, only the first contact activates the objects. When false, the check repeats on
    /// every stay step, so objects switched off while something is still inside come back on.
    /// </summary>
    public bool b_onlyAtEnter;
    public TriggeredType triggeredtype;

    public GameObject[] Shooter;
    [System.Serializable]
    public struct TriggeredType
    {
        public bool b_Player;
        public bool b_PlayerAttack;
        public bool b_Object;
        public bool b_Monster;
        public bool b_MonsterAttack;
        public bool b_Obstacle;
        public bool b_Bullet;
        public bool b_SpecialReceiver; // 페이드인 용도 코드 탐색하여 쓰지 않는 이상 작동안함.
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(b_onlyAtEnter)
        {
            if(triggeredtype.b_Player)
            {
                if(LayerController.IsSameLayer(collision.gameObject,"Player_Hit"))
                {
                    Shoot();
                }
            }

            // A collider on ObjMon_Hit matches as an object when it carries Object_Base and
            // b_Object is set. It matches as a monster when it carries MonsterBase or
            // MonsterDamagedArea and b_Monster is set.
            if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit"))
            {
                if(collision.GetComponent<Object_Base>() && triggeredtype.b_Object)
                {
                    Shoot();
                }

                if(collision.GetComponent<MonsterBase>() || collision.GetComponent<MonsterDamagedArea>())
                {
                    if(triggeredtype.b_Monster)
                    {
                        Shoot();
                    }
                }
            }

            // The Attack layer is matched with no flag check: any collider there fires unless it
            // has a BulletBase that is not reflected.
            if(LayerController.IsSameLayer(collision.gameObject,"Attack"))
            {
                if(collision.GetComponent<BulletBase>())
                {
                    if(collision.GetComponent<BulletBase>().b_isReflected)
                    {
                        Shoot();
                    }
                }

                else
                {
                    Shoot();
                }
            }

            if(triggeredtype.b_Obstacle)
            {
                if(LayerController.IsSameLayer(collision.gameObject,"Obstacle"))
                {
                    Shoot();
                }
            }

            // This matches any collider with a BulletBase, whatever its layer, so a reflected
            // bullet on Attack reaches Shoot through both this rule and the Attack rule.
            if(triggeredtype.b_Bullet)
            {
                if(collision.GetComponent<BulletBase>())
                {
                    Shoot();
                }
            }
            if(triggeredtype.b_SpecialReceiver)
            {
                if(collision.GetComponent<SpecialReceiver>())
                {
                    Shoot();
                }
            }
        }
    }
    /// <summary>
    /// Uses the same rules as OnTriggerEnter2D, applied on each physics step while a collider stays
    /// inside, and only when b_onlyAtEnter is false.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(!b_onlyAtEnter)
        {
            if(triggeredtype.b_Player)
            {
                if(LayerController.IsSameLayer(collision.gameObject,"Player_Hit"))
                {
                    Shoot();
                }
            }

            if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit"))
            {
                if(collision.GetComponent<Object_Base>() && triggeredtype.b_Object)
                {
                    Shoot();
                }

                if(collision.GetComponent<MonsterBase>() || collision.GetComponent<MonsterDamagedArea>())
                {
                    if(triggeredtype.b_Monster)
                    {
                        Shoot();
                    }
                }
            }

            if(LayerController.IsSameLayer(collision.gameObject,"Attack"))
            {
                if(collision.GetComponent<BulletBase>())
                {
                    if(collision.GetComponent<BulletBase>().b_isReflected)
                    {
                        Shoot();
                    }
                }

                else
                {
                    Shoot();
                }
            }

            if(triggeredtype.b_Obstacle)
            {
                if(LayerController.IsSameLayer(collision.gameObject,"Obstacle"))
                {
                    Shoot();
                }
            }

            if(triggeredtype.b_Bullet)
            {
                if(collision.GetComponent<BulletBase>())
                {
                    Shoot();
                }
            }

            if(triggeredtype.b_SpecialReceiver)
            {
                if(collision.GetComponent<SpecialReceiver>())
                {
                    Shoot();
                }
            }
        }
    }

    /// <summary>
    /// These rules run without checking b_onlyAtEnter, so in either mode a matching collider that
    /// leaves switches all Shooter objects off, even if another matching collider is still inside.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(triggeredtype.b_Player)
        {
            if(LayerController.IsSameLayer(collision.gameObject,"Player_Hit"))
            {
                Disable();
            }
        }

        if(LayerController.IsSameLayer(collision.gameObject,"ObjMon_Hit"))
        {
            if(collision.GetComponent<Object_Base>() && triggeredtype.b_Object)
            {
                Disable();
            }

            if(collision.GetComponent<MonsterBase>() || collision.GetComponent<MonsterDamagedArea>())
            {
                if(triggeredtype.b_Monster)
                {
                    Disable();
                }
            }
        }

        if(LayerController.IsSameLayer(collision.gameObject,"Attack"))
        {
            if(collision.GetComponent<BulletBase>())
            {
                if(collision.GetComponent<BulletBase>().b_isReflected)
                {
                    Disable();
                }
            }

            else
            {
                Disable();
            }
        }

        if(triggeredtype.b_Obstacle)
        {
            if(LayerController.IsSameLayer(collision.gameObject,"Obstacle"))
            {
                Disable();
            }
        }

        if(triggeredtype.b_Bullet)
        {
            if(collision.GetComponent<BulletBase>())
            {
                Disable();
            }
        }

        if(triggeredtype.b_SpecialReceiver)
        {
            if(collision.GetComponent<SpecialReceiver>())
            {
                Disable();
            }
        }
    }

    public void Shoot()
    {
        // Only inactive entries are switched on, so repeated calls in the same step leave the
        // objects as they are.
        for(int i=0;i<Shooter.Length;i++)
        {
            if(!Shooter[i].active)
            {
                Shooter[i].SetActive(true);
            }
        }
    }

    public void Disable()
    {
        for(int i=0;i<Shooter.Length;i++)
        {
            if(Shooter[i].active)
            {
                Shooter[i].SetActive(false);
            }
        }
    }
}
