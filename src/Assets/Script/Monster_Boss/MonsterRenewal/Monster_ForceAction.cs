/*
 * Watches a MonsterBase. When its real-time action equals n_CheckAction and its last or current
 * action differs, it forces that action: it records it as last and current, sets the attack-ready
 * state, ends the attacker's progress, rechecks the player and readies the next action. With
 * b_UseForceAction off it does nothing.
 */
using UnityEngine;

public class Monster_ForceAction : MonoBehaviour
{
    public MonsterBase monster;

    public bool b_UseForceAction;
    public int n_CheckAction;

    private void Start()
    {
        // Start overwrites any inspector value, so this component must sit on the MonsterBase's
        // own object.
        monster = GetComponent<MonsterBase>();
    }

    void Update()
    {
        if (monster.n_RealTimeAction == n_CheckAction)
        {
            if (monster.n_RealTimeAction != monster.n_LastAction || monster.n_RealTimeAction != monster.n_CurrentAction)
            {
                if (b_UseForceAction)
                {
                    monster.n_LastAction = n_CheckAction;
                    monster.n_CurrentAction = n_CheckAction;
                    monster.e_CurrentAction = MonsterBase.E_Action.e_AttackReady;
                    monster._Attacker.EndProgress();
                    monster.PlayerCheckOperation();
                    monster.Set_Next_Action();
                    monster.SetActionReady(true);
                }   
            }
        }
    }
}
