using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Xunit;

// Monsters on a stage with the player: how they move, attack, take damage and die.
public class MonsterTests : GameTest
{
    static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) EngineLoop.Step();
        return done();
    }

    [Fact]
    public void AChaserComesAtThePlayerInSightFacingThemAndWalksBackToItsStartWhenTheyLeave()
    {
        NewGame();
        MonsterBase slime = Monsters.Build("Slime", new Vector3(12f, 0.5f, 0f), Monsters.Kind.Chaser);
        EngineLoop.Run(30);
        Assert.Equal(MonsterBase.E_Action.e_Idle, slime.e_CurrentAction);
        Assert.Equal(12f, slime.transform.position.x, 2);

        Player.transform.position = new Vector3(7f, 0f, 0f);
        Assert.True(RunUntil(() => slime.transform.position.x < 10f, 120), "the slime walks toward the player in its sight");
        Assert.Equal(MonsterBase.E_Action.e_Moving, slime.e_CurrentAction);
        Assert.False(slime._Mover.b_isFacingRight);
        Assert.True(slime.transform.localScale.x < 0f, "it turned to face the player on its left");

        Player.transform.position = new Vector3(-30f, 0f, 0f);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_FindDelaying, 60), "it stops to look for the player");
        float x = slime.transform.position.x;
        EngineLoop.Run(20);
        Assert.Equal(x, slime.transform.position.x, 2);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Idle, 300), "then walks back to its start and idles");
        Assert.True(Mathf.Abs(slime.transform.position.x - 12f) < 0.6f, "back at its start: " + slime.transform.position);
        Assert.True(slime._Mover.b_isFacingRight);
    }

    [Fact]
    public void APatrollerTurnsAtLedgeEndsAWallWalkerTurnsAtTheWallsEndsAndAFlyerKeepsItsHeight()
    {
        NewGame();
        Stage.Ground("Ledge", new Vector3(30f, 2f, 0f), new Vector2(6f, 1f));
        Stage.Ground("Wall", new Vector3(15f, 3f, 0f), new Vector2(1f, 6f));
        MonsterBase walker = Monsters.Build("Walker", new Vector3(30f, 3f, 0f), Monsters.Kind.Patrol);
        MonsterBase crawler = Monsters.Build("Crawler", new Vector3(16f, 1.5f, 0f), Monsters.Kind.WallWalker);
        MonsterBase bat = Monsters.Build("Bat", new Vector3(10f, 2f, 0f), Monsters.Kind.Flying);
        Player.transform.position = new Vector3(5f, 0f, 0f);
        float minX = 99f, maxX = 0f, minY = 99f, maxY = 0f;
        int turns = 0;
        bool up = crawler._Mover.b_isFacingUp;
        for (int i = 0; i < 600; i++)
        {
            EngineLoop.Step();
            minX = Mathf.Min(minX, walker.transform.position.x);
            maxX = Mathf.Max(maxX, walker.transform.position.x);
            minY = Mathf.Min(minY, crawler.transform.position.y);
            maxY = Mathf.Max(maxY, crawler.transform.position.y);
            if (crawler._Mover.b_isFacingUp != up) turns++;
            up = crawler._Mover.b_isFacingUp;
        }
        Assert.True(minX > 27f && maxX < 33f && maxX - minX > 4f, "the walker goes to and fro on its ledge: " + minX + ".." + maxX);
        Assert.Equal(3f, walker.transform.position.y, 1);
        Assert.True(minY < 1f && maxY > 5f && turns >= 3, "the crawler climbs up and down its wall: " + minY + ".." + maxY + ", turns " + turns);
        Assert.Equal(16f, crawler.transform.position.x, 2);
        Assert.True(bat.transform.position.x < 7f, "the bat flew to the player: " + bat.transform.position);
        Assert.Equal(2f, bat.transform.position.y, 2);
    }

    // The attack clip's events: the hit box comes on and the camera shakes.
    static void AttackClip(MonsterBase monster)
    {
        monster._Attacker.BasicAttack();
        monster._Attacker.CamShake();
    }

    [Fact]
    public void InRangeAMonsterReadiesBitesAndRecoversAndItsBiteHurtsKnocksBackAndDrainsThePlayer()
    {
        NewGame();
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        int hp = data.n_CurrentHP, mp = data.n_CurrentMP;
        MonsterBase slime = Monsters.Build("Slime", new Vector3(10f, 0.5f, 0f), Monsters.Kind.Chaser);
        Player.transform.position = new Vector3(8.5f, 0f, 0f);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_AttackReady, 30), "the player in range, it readies");
        Assert.False(slime._Mover.b_isFacingRight);
        EngineLoop.Run(20);
        Assert.Equal(MonsterBase.E_Action.e_AttackReady, slime.e_CurrentAction);
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Attacking, 20));
        Assert.Equal(hp, data.n_CurrentHP);
        AttackClip(slime);
        EngineLoop.Run(5);
        Assert.Equal(hp - Monsters.Damage, data.n_CurrentHP);
        Assert.Equal(mp - 5, data.n_CurrentMP);
        Assert.True(Player._Status.b_isRequestedKnockBack);
        Assert.Equal(-1, Player._Status.n_DamagedDirectionSetter);
        Assert.NotNull(ProCamera2DShake.Instance.LastShake);

        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_AttackEnd, 30));
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Idle, 40), "it recovers");
        int idle = 0;
        Assert.True(RunUntil(() => ++idle > 0 && slime.e_CurrentAction == MonsterBase.E_Action.e_AttackReady, 120));
        Assert.True(idle >= 58, "no new attack before the pattern's end time (1 s): " + idle + " frames");
        Assert.True(RunUntil(() => slime.e_CurrentAction == MonsterBase.E_Action.e_Attacking, 40));
        AttackClip(slime);
        EngineLoop.Run(5);
        Assert.Equal(hp - 2 * Monsters.Damage, data.n_CurrentHP);
    }
}
