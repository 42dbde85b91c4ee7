/*
 * Checks objects that break. A crate placed just ahead of the player is struck until it breaks,
 * and its pooled coin drops are counted. A fresh boot then shows the crate still broken. A floor
 * piece is landed on, holds for a while, then vanishes and lets the player fall back to the
 * ground. Both tests start from NewGame and advance the game frame by frame through EngineLoop.
 */
using UnityEngine;
using Xunit;

public class BreakableTests : WorldTest
{
    static Object_Base CrateInFront()
    {
        // Placed 1.8 right and 0.75 up from the player so the player's attacks reach it. One Step
        // after activation gives it a frame before the test reads or hits it.
        Object_Base crate = World.Crate("Crate", 501, Player.transform.position + new Vector3(1.8f, 0.75f, 0f), 3);
        crate.gameObject.SetActive(true);
        EngineLoop.Step();
        return crate;
    }

    /// <summary>
    /// Counts only the pool's active objects. Before the crate breaks, the test expects zero of
    /// these in the Coin_5 pool.
    /// </summary>
    static int ActiveDrops(GameObject[] pool)
    {
        int n = 0;
        foreach (GameObject drop in pool) if (drop.activeSelf) n++;
        return n;
    }

    [Fact]
    public void ACrateBreaksOnItsLastHitDropsItsItemsAndStaysBrokenAfterARestart()
    {
        NewGame();
        Object_Base crate = CrateInFront();
        Attack();
        Attack();
        // Two hits leave one HP and the Damaged1 state, with no coin dropped yet. The third hit
        // breaks the crate.
        Assert.Equal(1, crate.n_CurrentHPCount);
        Assert.True(crate._Anim.GetCurrentAnimatorStateInfo(0).IsName("Damaged1"));
        Assert.Equal(0, ActiveDrops(Singleton<ObjectPooler_DropItem>.Instance.Coin_5));

        Attack();
        EngineLoop.Run(30);
        Assert.Equal(Object_Base.ObjectState.Destroyed, crate.e_state);
        Assert.True(crate._Anim.GetCurrentAnimatorStateInfo(0).IsName("Broken"));
        Assert.False(crate.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(1, ActiveDrops(Singleton<ObjectPooler_DropItem>.Instance.Coin_5));
        Assert.Equal(1, ActiveDrops(Singleton<ObjectPooler_DropItem>.Instance.Coin_1));

        // Reboots through the title with DownArrow then Z, where NewGame presses only Z. The crate
        // is rebuilt with the same id 501 and must come back with zero HP, Broken, and its
        // collider off.
        Scenes.Boot();
        Program.RunStartPath();
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        RunUntilPlayable(Scenes.FirstStage);
        crate = CrateInFront();
        Assert.Equal(0, crate.n_CurrentHPCount);
        Assert.True(crate._Anim.GetCurrentAnimatorStateInfo(0).IsName("Broken"));
        Assert.False(crate.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void AFloorThatGivesWayBreaksOnceLandedOnAndDropsThePlayer()
    {
        NewGame();
        Vector3 ground = Player.transform.position;
        Obj_BrokenFloor floor = World.BrokenFloor("BrokenFloor", 502, ground + new Vector3(0f, 2f, 0f), 3f);
        floor.gameObject.SetActive(true);
        // The player starts 4 above the ground and 2 above the floor, so 30 frames bring them down
        // onto it at ground + 2.25, checked to one decimal place.
        Player.transform.position = ground + new Vector3(0f, 4f, 0f);
        EngineLoop.Run(30);
        Assert.True(Player._Mover.b_isLanded);
        Assert.Equal(ground.y + 2.25f, Player.transform.position.y, 1);
        Assert.True(floor.gameObject.activeSelf);

        // After 60 more frames standing on it, the floor is inactive, its id 502 reads as
        // destroyed, and the player is back at ground height.
        EngineLoop.Run(60);
        Assert.False(floor.gameObject.activeSelf);
        Assert.True(Singleton<ObjectManager>.Instance.CheckDestroyObject(502));
        Assert.Equal(ground.y, Player.transform.position.y, 1);
    }
}
