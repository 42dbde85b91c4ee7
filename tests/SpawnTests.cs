/*
 * Checks where monsters come from and what their deaths set off. A spawner places monsters with
 * spawn ids, tags and teleport points. A summoner and a totem keep to a count of summons, which
 * give mana but no loot and come back from the pool. An arena runs its waves in turn and then sets
 * its event. RunUntil does the clips' work between frames: a change into attacking calls
 * BasicAttack, and each summoning bullet's Summoner child is turned on for one frame. The static
 * hatched set persists across calls and is pruned each frame, so a bullet can hatch again only
 * after it has gone inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Spawners, summoners and arenas: where monsters come from and what their deaths set off.
public class SpawnTests : GameTest
{
    /// <summary>
    /// A property, not a stored field, so each read fetches the manager's current player data.
    /// </summary>
    static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }

    /// <summary>
    /// Holds the bullets whose Summoner child has already been turned on; membership keeps a bullet
    /// from summoning twice while it stays active.
    /// </summary>
    static readonly HashSet<BulletBase> hatched = new HashSet<BulletBase>();

    // Runs frames playing the clips' events: a summoner's attack clip turns its shooter on, a summoning bullet's
    // clip turns its summoner on for a frame, once while it flies.
    static bool RunUntil(Func<bool> done, int frames, params MonsterBase[] summoners)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            // Actions are captured before the step, so BasicAttack fires only when a summoner
            // changes into attacking and not on every frame it stays there.
            MonsterBase.E_Action[] before = Array.ConvertAll(summoners, m => m.e_CurrentAction);
            EngineLoop.Step();
            for (int m = 0; m < summoners.Length; m++)
                if (before[m] != summoners[m].e_CurrentAction && summoners[m].e_CurrentAction == MonsterBase.E_Action.e_Attacking)
                    summoners[m]._Attacker.BasicAttack();
            // Destroyed or inactive bullets are dropped, so a pooled bullet fired again can hatch
            // anew; the !b test uses Unity's null comparison to catch destroyed objects.
            hatched.RemoveWhere(b => !b || !b.gameObject.activeInHierarchy);
            foreach (BulletBase bullet in UnityEngine.Object.FindObjectsOfType<BulletBase>())
            {
                Transform hatch = bullet.transform.Find("Summoner");
                // An active child is turned off first, so it stays on only for the frame after it
                // was set; HashSet.Add returns false for a bullet already hatched, so each flight
                // turns the child on once.
                if (hatch != null && hatch.gameObject.activeSelf) hatch.gameObject.SetActive(false);
                else if (hatch != null && hatched.Add(bullet)) hatch.gameObject.SetActive(true);
            }
        }
        // done is checked once more, so the result is true when the loop ended because the
        // condition was met and false when the frames ran out.
        return done();
    }

    static GameObject[] Summoned() { return GameObject.FindGameObjectsWithTag("SummonedMonster"); }

    [Fact]
    public void ASpawnerPlacesItsMonstersWithTheirSpawnIdsTagsAndTeleportPoints()
    {
        NewGame();
        GameObject imp = Monsters.Prefab("Imp", Monsters.Kind.Patrol);
        // These flags make the imp's first attack process teleport among scene points, choosing
        // the farthest one.
        imp.GetComponent<MonsterAttacker>().monsterattack[0].attackprocess[0].b_UseScenePosition = true;
        imp.GetComponent<MonsterAttacker>().monsterattack[0].attackprocess[0].b_UseTeleportToFarthest = true;
        // The second spawn position gets the EventMonster tag, while a null tag leaves the first
        // monster Untagged.
        MonsterSpawner spawner = Monsters.Spawner(imp, new[] { new Vector3(20f, 0.5f, 0f), new Vector3(26f, 0.5f, 0f) }, new[] { null, "EventMonster" });
        MonsterSetTelPos tel = spawner.spawndata[0].SpawnPosData[1].Tr_SpawnPos.gameObject.AddComponent<MonsterSetTelPos>();
        tel.TR_SceneTelPos = new[] { Stage.Entrance("TelNear", null, new Vector3(24f, 0.5f, 0f), Vector3.zero), Stage.Entrance("TelFar", null, new Vector3(30f, 0.5f, 0f), Vector3.zero) };
        // After 20 frames nothing has spawned; by 40 frames both monsters have, and the spawner
        // reports it is finished.
        EngineLoop.Run(20);
        Assert.Null(spawner.spawndata[0].SpawnPosData[0].SpawnedMonster);
        EngineLoop.Run(20);
        Assert.True(spawner.b_SpawnFinished);
        Assert.Equal(1, spawner.n_Chapter);
        MonsterBase first = spawner.spawndata[0].SpawnPosData[0].SpawnedMonster, second = spawner.spawndata[0].SpawnPosData[1].SpawnedMonster;
        Assert.True(first.gameObject.activeSelf && second.gameObject.activeSelf);
        Assert.Equal(new[] { 0, 1 }, new[] { first.MySpawnID, second.MySpawnID });
        Assert.InRange(first.transform.position.x, 19.5f, 20.5f);
        Assert.Same(spawner.spawndata[0].SpawnPosData[1].Tr_SpawnPos, second.transform.parent);
        Assert.Equal("Untagged", first.tag);
        Assert.Equal("EventMonster", second.tag);
        Assert.False(second.b_isPlaying, "an event monster waits for its event");

        // Of the scene points at x 24 and x 30, the farther one, 30, is where the monster from x
        // 26 lands.
        second._Attacker.Teleport();
        Assert.Equal(30f, second.transform.position.x, 2);

        // Its only static teleport point lies in a wall: it stays where it is.
        GameObject point = new GameObject("TelInWall");
        // The point is a kinematic trigger on the GroundChecker layer with a WallChecker, and it
        // overlaps a 2 by 2 ground block at the same place, so it reports being on a wall.
        point.layer = LayerMask.NameToLayer("GroundChecker");
        point.transform.position = new Vector3(40f, 1f, 0f);
        point.AddComponent<BoxCollider2D>().isTrigger = true;
        point.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        point.AddComponent<WallChecker>();
        Stage.Ground("TelWall", new Vector3(40f, 1f, 0f), new Vector2(2f, 2f));
        second._Attacker.monsterattack[0].attackprocess[0].b_UseScenePosition = false;
        second._Attacker.monsterattack[0].attackprocess[0].b_UseStaticPosition = true;
        second._Attacker.monsterattack[0].attackprocess[0].Tr_StaticTeleportPos = new[] { point };
        // Two frames let the checker register the overlap; the point in the wall is then refused
        // and the monster stays at 30.
        EngineLoop.Run(2);
        Assert.True(point.GetComponent<WallChecker>().b_isOnWall);
        second._Attacker.Teleport();
        Assert.Equal(30f, second.transform.position.x, 2);
    }

    [Fact]
    public void ASummonerKeepsToItsCountOfSummonsWhichGiveManaButNoLootAndComeBackFromThePool()
    {
        NewGame();
        // Ability 7 and specific 3 are switched on and applied before any summons are killed; with
        // them on, each kill is expected to add 4 dirt mana.
        Player._Status.SetAbility(7, true);
        Data.b_SpecificEnabled[3].b_Enabled = true;
        Player._Status.CheckSpecific();
        GameObject imp = Monsters.Prefab("Imp", Monsters.Kind.Patrol);
        // The imp stands still, dies after 0.2 seconds and has a drop rate of 100 for 5-coins, so
        // any coin left by a summon's death would show.
        imp.GetComponent<MonsterMover>().movepattern[0].f_MoveSpeedX = 0f;
        imp.GetComponent<MonsterBase>().f_DeadTime = 0.2f;
        imp.GetComponent<MonsterBase>().dropitem = new[] { new DropItem { e_DropItem = new[] { EDropItem.Coin_5 }, f_DropRate = 100f } };
        MonsterBase shaman = Monsters.Summoner<MonsterBase>("Shaman", Player.transform.position + new Vector3(6f, 0.5f, 0f), imp, 2);
        MonsterModule_Summon module = shaman.GetComponent<MonsterModule_Summon>();

        // Passing the shaman lets RunUntil fire its attacks, with 400 frames allowed for both
        // summons.
        Assert.True(RunUntil(() => module.n_CurrentSummonedMonster == 2, 400, shaman), "it summons two imps");
        Assert.Equal(2, Summoned().Length);
        Assert.True(Array.TrueForAll(Summoned(), s => s.GetComponent<MonsterBase>().WhoSummonedMe == shaman));
        Assert.False(shaman.actiondata[1].b_isEnabledbySummon);
        // 300 more frames of attacking must not push the count of summons past 2.
        RunUntil(() => false, 300, shaman);
        Assert.Equal(2, Summoned().Length);

        int mana = Data.n_DirtManaCount;
        MonsterBase victim = Summoned()[0].GetComponent<MonsterBase>();
        victim.Damaged(Player.transform.position, 100, false);
        EngineLoop.Run(2);
        Assert.Equal(1, module.n_CurrentSummonedMonster);
        // One kill brings the count down to 1, adds 4 mana and leaves every pooled 5-coin
        // inactive.
        Assert.Equal(mana + 4, Data.n_DirtManaCount);
        Assert.Empty(Array.FindAll(Singleton<ObjectPooler_DropItem>.Instance.Coin_5, c => c.activeSelf));

        Assert.True(RunUntil(() => module.n_CurrentSummonedMonster == 2, 400, shaman), "it summons again");
        // The next summon is expected to reuse the killed imp's object, alive again.
        Assert.True(victim.gameObject.activeSelf && !victim.b_isDead, "the pooled imp came back");
        victim.Damaged(Player.transform.position, 100, false);
        EngineLoop.Run(2);
        // A second kill adds another 4, giving the starting mana plus 8.
        Assert.Equal(mana + 8, Data.n_DirtManaCount);

        // The totem runs the same cycle as the shaman but keeps its own counter.
        Monster_SummonTotem totem = Monsters.Summoner<Monster_SummonTotem>("Totem", Player.transform.position + new Vector3(-6f, 0.5f, 0f), imp, 2);
        Assert.True(RunUntil(() => totem.n_CurrentSummonedMonster == 2, 400, totem), "the totem summons two imps");
        RunUntil(() => false, 300, totem);
        Assert.Equal(2, totem.n_CurrentSummonedMonster);
        Array.Find(Summoned(), s => s.GetComponent<MonsterBase>().WhoSummonedMe == totem).GetComponent<MonsterBase>().Damaged(Player.transform.position, 100, false);
        EngineLoop.Run(2);
        Assert.Equal(1, totem.n_CurrentSummonedMonster);
        Assert.True(RunUntil(() => totem.n_CurrentSummonedMonster == 2, 400, totem), "the totem summons again");
    }

    /// <summary>
    /// Turns an egg's Summoner child on directly, the step a summoning bullet's clip would take.
    /// </summary>
    static void Hatch(GameObject egg) { egg.transform.Find("Summoner").gameObject.SetActive(true); }

    /// <summary>
    /// Deals 100 damage from the player's position, then runs two frames so the death is processed.
    /// </summary>
    static void Kill(GameObject monster)
    {
        monster.GetComponent<MonsterBase>().Damaged(Player.transform.position, 100, false);
        EngineLoop.Run(2);
    }

    [Fact]
    public void AnArenaRunsItsWavesInTurnAndWhenAllAreDeadSetsItsEventOpensItsBlockAndDropsItsWalls()
    {
        NewGame();
        GameObject imp = Monsters.Prefab("Imp", Monsters.Kind.Patrol);
        imp.GetComponent<MonsterMover>().movepattern[0].f_MoveSpeedX = 0f;
        MonsterBase guard = Monsters.Build("Guard", new Vector3(12f, 0.5f, 0f), Monsters.Kind.Patrol);
        guard.tag = "EventMonster";
        // Each egg carries the imp to summon; the arena is expected to turn the first egg on for
        // wave one and the second for wave two.
        GameObject[] eggs = { Monsters.Egg(imp, new Vector3(14f, 0.5f, 0f)), Monsters.Egg(imp, new Vector3(16f, 0.5f, 0f)) };
        Event_BossBlock block = Monsters.BossBlock(5, new Vector3(20f, 6f, 0f), new Vector3(20f, 1.5f, 0f));
        GameObject wall = Stage.Ground("ArenaWall", new Vector3(-4f, 3f, 0f), new Vector2(1f, 6f));
        // Arena 5 counts EventMonster-tagged monsters and holds the wall and block 5; wave one
        // summons after 1 second and wave two after 0.2 seconds.
        Event_MonsterDead arena = Monsters.Arena("EventMonster", 5, new[]
        {
            new Event_MonsterDead.MonsterWave { n_WaveCount = 1, monstersummonbullets = new[] { eggs[0] }, f_SummonedTime = 1f },
            new Event_MonsterDead.MonsterWave { n_WaveCount = 1, monstersummonbullets = new[] { eggs[1] }, f_SummonedTime = 0.2f },
        }, new[] { wall }, block);
        EngineLoop.Run(2);
        block.StartBlockEvent_Start();
        // 60 frames bring the blocker down from y 6 to 1.5, and the guard is the only monster
        // counted so far.
        EngineLoop.Run(60);
        Assert.Equal(1.5f, block.Blocker[0].transform.position.y, 1);
        Assert.Single(arena.Monster);

        Kill(guard.gameObject);
        Assert.True(eggs[0].activeSelf, "the first wave's egg comes");
        Assert.False(eggs[1].activeSelf);
        EngineLoop.Run(58);
        Hatch(eggs[0]);
        // The imp just hatched is expected to be the EventMonster-tagged object found here.
        GameObject first = GameObject.FindGameObjectWithTag("EventMonster");
        EngineLoop.Run(10);
        Assert.Equal(new[] { first }, arena.Monster.ToArray());

        Kill(first);
        Assert.True(eggs[1].activeSelf, "then the second wave's");
        EngineLoop.Run(10);
        Hatch(eggs[1]);
        GameObject second = GameObject.FindGameObjectWithTag("EventMonster");
        EngineLoop.Run(10);
        Assert.Equal(new[] { second }, arena.Monster.ToArray());

        Kill(second);
        // 60 frames after the last kill the wall still stands and event 5 is still unset; 62 more
        // frames, 122 in all, set it and remove the wall.
        EngineLoop.Run(60);
        Assert.True(wall.activeSelf);
        Assert.False(Singleton<StaticDataManager>.Instance.n_EventMonsterActive[5]);
        EngineLoop.Run(62);
        Assert.True(Singleton<StaticDataManager>.Instance.n_EventMonsterActive[5], "all dead, the arena sets its event");
        Assert.False(wall.activeSelf);
        EngineLoop.Run(60);
        // Another 60 frames raise the blocker back to y 6.
        Assert.Equal(6f, block.Blocker[0].transform.position.y, 1);
    }
}
