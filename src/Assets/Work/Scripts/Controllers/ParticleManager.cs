/*
 * Spawns pooled visual-effect prefabs at given positions for combat, rocks, platforms, character
 * movement, skills and mana. Each public method takes one prefab field, gets an instance from
 * SimplePool with a rotation, and in all but one case sends it the OnParticle message so the
 * effect starts. Mirroring uses a Y rotation of 0 or 180 degrees, chosen either from a caller's
 * flip flag or from which side of the player the position lies on. Rock-move effects are throttled
 * by a flag that a short coroutine clears. The dirt-mana method also credits mana to
 * StaticDataManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ParticleManager : Singleton<ParticleManager>
{
    public GameObject crushRockPart;
    public GameObject crushRockPart_Break;
    public GameObject enemyHitPart;
    public GameObject enemyDiePart;
    public GameObject enemyDefendPart;
    public GameObject playerDamagedPart;
    public GameObject coinBoxHitParticle;
    public GameObject moveRockParticle;
    public GameObject ballBreakParticle;
    public GameObject onBreakPlatformParticle;
    public GameObject aruemFootStep;
    public GameObject aruemWallFall;
    public GameObject aruemJumpStart;
    public GameObject aideFootStep;
    public GameObject highLanding;
    /// <summary>
    /// Set while a rock-move effect was spawned within the last 0.2 seconds; MoveRockParticleCheck
    /// clears it.
    /// </summary>
    bool b_onMoveRockParticle;
    /// <summary>
    /// Alternative enemy-hit prefabs; OnEnemyDamageParticle picks at random among these and
    /// enemyHitPart.
    /// </summary>
    public GameObject[] EnemyHit;
    public GameObject skillChargeParticle;
    public GameObject skillImpactParticle;

    public GameObject manaDirtParticle;
    public GameObject manaClearParticle;

    public GameObject prf_ProjectileHit;
    public GameObject prf_ProjectileDestroy;



    public void OnCrushRockParticle(Vector3 _objPosition)
    {
        // Faces the effect by the player's side: an object at x 5 with the player at x 2 gets Y
        // rotation 0, while one at or left of the player gets 180, which mirrors it.
        float signY = (_objPosition.x > Singleton<PlayerBase>.Instance.transform.position.x) ? 0 : 180f;
        // SendMessage calls OnParticle on every script of the spawned object, and by Unity's
        // default it logs an error if none has that method.
        SimplePool.Spawn(crushRockPart, _objPosition, Quaternion.Euler(0f,signY,0f)).SendMessage("OnParticle");
    }

    public void OnProjectileHit_BySword(Vector3 _objPosition, bool _flip)
    {
        // Here the caller's flag sets the facing, mapped opposite to the movement effects below:
        // true gives 0 degrees, false gives 180.
        SimplePool.Spawn(prf_ProjectileHit, _objPosition, Quaternion.Euler(0f, (_flip) ? 0 : 180f, 0f)).SendMessage("OnParticle");
    }

    public void OnProjectileDestroy(Vector3 _objPosition)
    {
        SimplePool.Spawn(prf_ProjectileDestroy, _objPosition, Quaternion.Euler(0f, 0, 0f)).SendMessage("OnParticle");
    }

    public void OnCrushRockParticle_Break(Vector3 _objPosition)
    {
        SimplePool.Spawn(crushRockPart_Break, _objPosition, Quaternion.Euler(0f, 0f, 0f)).SendMessage("OnParticle");
    }

    public void OnEnemyDamageParticle(Vector3 _objPosition,int _dmg)
    {
        float signY = (_objPosition.x > Singleton<PlayerBase>.Instance.transform.position.x) ? 0 : 180f;
        // Random.Range with int bounds excludes the upper one, so rd runs from 0 to
        // EnemyHit.Length. With three variants, each of the four outcomes has a one-in-four
        // chance, and an empty array always yields enemyHitPart.
        int rd = Random.Range(0, EnemyHit.Length + 1);
        if(rd >= EnemyHit.Length)
        {
            SimplePool.Spawn(enemyHitPart, _objPosition, Quaternion.Euler(0f, signY, 0f)).SendMessage("OnParticle");
        }
        else
        {
            SimplePool.Spawn(EnemyHit[rd], _objPosition, Quaternion.Euler(0f, signY, 0f)).SendMessage("OnParticle");
        }
        
    }

    public void OnEnemyDamageParticle_Defend(Vector3 _objPosition, int _dmg)
    {
        float signY = (_objPosition.x > Singleton<PlayerBase>.Instance.transform.position.x) ? 0 : 180f;
        SimplePool.Spawn(enemyDefendPart, _objPosition, Quaternion.Euler(0f, signY, 0f)).SendMessage("OnParticle");
    }

    public void OnEnemyDieParticle(Vector3 _objPosition)
    {
        SimplePool.Spawn(enemyDiePart, _objPosition, Quaternion.Euler(0f, 0f, 0f)).SendMessage("OnParticle");
    }

    public void OnPlayerDamagedParticle(Vector3 _objPosition)
    {
       SimplePool.Spawn(playerDamagedPart, _objPosition, Quaternion.Euler(0f, 0f, 0f)).SendMessage("OnParticle");
    }

    public void OnCoinBoxHitParticle(Vector3 _objPosition)
    {
        float signY = (_objPosition.x > Singleton<PlayerBase>.Instance.transform.position.x) ? 0 : 180f;
        SimplePool.Spawn(coinBoxHitParticle, _objPosition, Quaternion.Euler(0f, signY, 0f)).SendMessage("OnParticle");
    }


    #region On Rock Prefabs
    public void OnMoveRockParticle(Vector3 _objPosition)
    {
        // Drops calls that arrive while the previous rock-move effect is under 0.2 seconds old, so
        // a rock pushed every frame does not spawn an effect every frame.
        if(!b_onMoveRockParticle)
        {
            b_onMoveRockParticle = true;
            SimplePool.Spawn(moveRockParticle, _objPosition, Quaternion.Euler(0f, 0f, 0f)).SendMessage("OnParticle");
            // The coroutine runs on this manager, so the flag reset depends on this object staying
            // active.
            StartCoroutine(MoveRockParticleCheck());
        }
        
    }

    public void OnBallBreakParticle(Vector3 _objPosition)
    {
        SimplePool.Spawn(ballBreakParticle, _objPosition, Quaternion.Euler(0f, 0f, 0f)).SendMessage("OnParticle");
    }

    public void OnBreakPlatformParticle(Vector3 _objPosition)
    {
        SimplePool.Spawn(onBreakPlatformParticle, _objPosition, Quaternion.Euler(0f, 0f, 0f)).SendMessage("OnParticle");
    }

    IEnumerator MoveRockParticleCheck()
    {
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the flag stays set and
        // further rock-move requests are ignored.
        yield return new WaitForSeconds(0.2f);
        b_onMoveRockParticle = false;
    }
    #endregion

    public void OnAruemFootStepParticle(Vector3 _objPosition,bool _isFlip)
    {
        // True turns the effect 180 degrees about Y to mirror it, and false leaves it unrotated.
        SimplePool.Spawn(aruemFootStep, _objPosition, Quaternion.Euler(0f, (_isFlip) ? 180 : 0, 0f)).SendMessage("OnParticle");
    }

    public void OnAruemWallFallParticle(Vector3 _objPosition)
    {
        SimplePool.Spawn(aruemWallFall, _objPosition, Quaternion.Euler(0f, 0, 0f)).SendMessage("OnParticle");
    }

    public void OnAruemJumpStartParticle(Vector3 _objPosition, bool _isFlip)
    {
        SimplePool.Spawn(aruemJumpStart, _objPosition, Quaternion.Euler(0f, (_isFlip) ? 180 : 0, 0f)).SendMessage("OnParticle");
    }

    public void OnAideFootStepParticle(Vector3 _objPosition, bool _isFlip)
    {
        SimplePool.Spawn(aideFootStep, _objPosition, Quaternion.Euler(0f, (_isFlip) ? 180 : 0, 0f)).SendMessage("OnParticle");
    }

    public void OnHighLandingParticle(Vector3 _objPosition, bool _isFlip)
    {
        // Only spawns the instance: no OnParticle message is sent to it.
        SimplePool.Spawn(highLanding, _objPosition, Quaternion.Euler(0f, (_isFlip) ? 180 : 0f, 0f));
    }

    public void OnSkillChargeParticle(Vector3 _objPosition)
    {
        SimplePool.Spawn(skillChargeParticle, _objPosition, Quaternion.Euler(0f, 0, 0f)).SendMessage("OnParticle");
    }

    public void OnSkillImpactParticle(Vector3 _objPosition)
    {
        SimplePool.Spawn(skillImpactParticle, _objPosition, Quaternion.Euler(0f, 0, 0f)).SendMessage("OnParticle");
    }

    public void OnDirtManaParticle(Vector3 _startPosition, int _mpRecover)
    {
        // Spawns one particle per point recovered: 3 spawns three instances at the same start
        // position, while 0 or a negative value spawns none.
        for(int i=0;i<_mpRecover;i++)
        {
            SimplePool.Spawn(manaDirtParticle, _startPosition, Quaternion.Euler(0f, 0, 0f)).SendMessage("OnParticle");
        }

        // Mana is credited once with the full amount, whatever number of particles was spawned.
        Singleton<StaticDataManager>.Instance.AddDirtMana(_mpRecover);
    }

    public void OnClearParticle(Vector3 _startPosition)
    {
        SimplePool.Spawn(manaClearParticle, _startPosition, Quaternion.Euler(0f, 0, 0f)).SendMessage("OnParticle");
    }
}
