/*
 * Trigger area that unlocks abilities in the player's status when the player's hit collider
 * enters: every weapon and ability slot when b_GetAll is set, otherwise only the weapon or ability
 * at index n_GetAbility.
 */
using UnityEngine;

public class temp_AbilityGainArea : MonoBehaviour
{
    public bool b_GetAll;
    public bool b_isWeapon;
    [Tooltip("몇번이 뭔지는 PlayerStatus 보고 체크")]
    public int n_GetAbility;

    public PlayerBase player
    {
        get
        {
            return Singleton<PlayerBase>.Instance;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (LayerController.IsAttachedPlayerHit(collision.gameObject))
        {
            if (b_GetAll)
            {
                // Slot counts come from the lengths of the StaticDataManager player status arrays,
                // so each index from 0 up to that length is switched on.
                for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.b_WeaponEnabled.Length; i++)
                {
                    player._Status.SetWeaponTrue(i);
                }
                for (int i = 0; i < Singleton<StaticDataManager>.Instance.playerstatusdata.b_AbilityEnabled.Length; i++)
                {
                    player._Status.SetAbilityTrue(i);
                }
            }
            else
            {
                if (b_isWeapon)
                {
                    player._Status.SetWeaponTrue(n_GetAbility);
                }
                else
                {
                    player._Status.SetAbilityTrue(n_GetAbility);
                }
            }
        }
    }
}
