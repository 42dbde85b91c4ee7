/*
 * Runs optional effects when a monster's attack lands on the player. It can add HP to the owning
 * monster and take MP from the player, and each of these fires a BoomAndTracking effect that is
 * placed at the player and given the monster as its target. MonsterAttackBase calls OnHitFunc
 * after it damages the player, and the inspector flags choose which effects run.
 */
using UnityEngine;

public class AttackOnHitFunc : MonoBehaviour
{
    public MonsterBase monster;

    [Header("공격 성공시 HP회복")]
    public bool b_UseHPRecover;
    public int n_HPRecoverAmount;
    public BoomAndTracking HPRecoverEff;

    [Header("공격 성공시 Player의 MP 감소")]
    public bool b_UseMPReduce;
    public int n_MPReduceAmount;
    public BoomAndTracking MPReduceEff;

    [Header("공격 성공시 Player의 HP가 일정시간동안 감소")]
    public bool b_UseDoTDamage;

    private void Start()
    {
        initAll();
    }
    private void OnEnable()
    {
        initAll();
    }

    private void initAll()
    {

    }


    public void OnHitFunc()
    {
        if(b_UseHPRecover)
        {
            HPDrain(n_HPRecoverAmount);
        }
        if(b_UseMPReduce)
        {
            MPDrain();
        }
        if (b_UseDoTDamage)
        {
            StartDotDamage();
        }
    }
    private void HPDrain(int _drainamount)
    {
        // The drain amount goes straight onto the monster's current HP, and this method applies no
        // upper limit.
        monster.n_CurHP = monster.n_CurHP + _drainamount;
        HPRecoverEff.target = monster.transform;
        // The effect's target and start position are set before OnParticle is called.
        HPRecoverEff.transform.position = Singleton<PlayerBase>.Instance.transform.position;
        HPRecoverEff.OnParticle();
    }
    private void MPDrain()
    {
        Singleton<PlayerBase>.Instance._Status.ReduceCurrentMP(n_MPReduceAmount);
        MPReduceEff.target = monster.transform;
        MPReduceEff.transform.position = Singleton<PlayerBase>.Instance.transform.position;
        MPReduceEff.OnParticle();
    }
    private void StartDotDamage()
    {

    }

    private void DoTDamageOperation()
    {

    }
}
