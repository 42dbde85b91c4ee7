/*
 * Builds a turret, an umbrella, trigger areas and a volley through the Monsters and Stage helpers.
 * Bullets are watched by finding the live BulletBase objects at each check. The first test follows
 * one orb from the turret to the player and back into its pool, and checks that a scene load
 * leaves none flying. The second checks what stops orbs and what switches shooters on: the player
 * or a receiver entering an area, or a volley firing its row in a set order. Player HP is read
 * through the shared PlayerData so damage can be compared before and after.
 */
using System;
using UnityEngine;
using Xunit;

// Shooters and their pooled bullets: what they hit and what stops them.
public class BulletTests : GameTest
{
    static PlayerData Data { get { return Singleton<StaticDataManager>.Instance.playerstatusdata; } }

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so a bullet put back in its pool drops out of this
    /// list.
    /// </summary>
    static BulletBase[] Flying() { return UnityEngine.Object.FindObjectsOfType<BulletBase>(); }

    /// <summary>
    /// Steps at most the given number of frames, stopping early once done holds. It returns done's
    /// final value, so a timeout reads as false instead of throwing.
    /// </summary>
    static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) EngineLoop.Step();
        return done();
    }

    [Fact]
    public void ATurretsWeavingBulletFliesAtThePlayerHurtsThemAndBreaksBackIntoItsPool()
    {
        NewGame();
        int hp = Data.n_CurrentHP;
        BulletShooter turret = Monsters.Shooter("Turret", Player.transform.position + new Vector3(8f, 0.8f, 0f), 180f, Monsters.BulletPrefab("Orb", 8f, true));
        turret.gameObject.SetActive(true);
        // Activating the turret fires exactly one orb at once, before any frame is stepped.
        BulletBase orb = Assert.Single(Flying());
        // low and high start at 0 and track the sprite's local y over 30 frames. The weave passes
        // only if y goes below -0.4 and above 0.4, while the root's x must fall by more than 3 as
        // the orb flies at angle 180.
        float x = orb.transform.position.x, low = 0f, high = 0f;
        for (int i = 0; i < 30; i++)
        {
            EngineLoop.Step();
            low = Mathf.Min(low, orb._Sprite.transform.localPosition.y);
            high = Mathf.Max(high, orb._Sprite.transform.localPosition.y);
        }
        Assert.True(orb.transform.position.x < x - 3f, "it flies toward the player: " + orb.transform.position);
        Assert.True(low < -0.4f && high > 0.4f, "its sprite weaves: " + low + ".." + high);
        Assert.True(RunUntil(() => Data.n_CurrentHP < hp, 60), "it hits the player");
        Assert.Equal(hp - Monsters.Damage, Data.n_CurrentHP);
        Assert.True(Player._Status.b_isRequestedKnockBack);
        Assert.True(RunUntil(() => !orb.gameObject.activeSelf, 20), "it broke and went back to the pool");

        // Turning the turret off and on fires again, and the single bullet found is the same orb
        // object, so it was taken back out of the pool.
        turret.gameObject.SetActive(false);
        turret.gameObject.SetActive(true);
        Assert.Same(orb, Assert.Single(Flying()));

        // Loading the first stage must log no errors or exceptions and leave no bullet active.
        Assert.Equal(0, ErrorsLogged(() => { SceneLoader.loadScene(Scenes.FirstStage); EngineLoop.Step(); }));
        Assert.Empty(Flying());
    }

    [Fact]
    public void BulletsBreakOnWallsAndTheUmbrellaAndShootersFireWhileThePlayerOrAReceiverIsInTheirAreaOrInTheirVolleysOrder()
    {
        NewGame();
        int hp = Data.n_CurrentHP;
        Vector3 p = Player.transform.position;
        GameObject orb = Monsters.BulletPrefab("Orb", 8f, false);
        BulletShooter turret = Monsters.Shooter("Turret", p + new Vector3(8f, 0.8f, 0f), 180f, orb);
        GameObject wall = Stage.Ground("Wall", p + new Vector3(4f, 2f, 0f), new Vector2(1f, 4f));
        turret.gameObject.SetActive(true);
        // A 1 by 4 wall halfway to the player breaks the orb, so HP is unchanged. The wall is then
        // switched off so the next shot meets only the umbrella.
        Assert.True(RunUntil(() => Flying().Length == 0, 90), "the wall breaks it");
        Assert.Equal(hp, Data.n_CurrentHP);
        wall.SetActive(false);
        Monsters.Umbrella(p + new Vector3(1f, 1f, 0f));
        turret.gameObject.SetActive(false);
        turret.gameObject.SetActive(true);
        Assert.True(RunUntil(() => Flying().Length == 0, 90), "the umbrella breaks it");
        Assert.Equal(hp, Data.n_CurrentHP);
        turret.gameObject.SetActive(false);

        // An area 10 to the right keeps the turret off while the player is outside it for 5
        // frames. Moving the player in turns the turret on within 3 frames, and moving back turns
        // it off.
        LayerTriggeredShooter area = Monsters.TriggeredShooter(p + new Vector3(10f, 1f, 0f), new Vector2(4f, 4f), false, turret);
        EngineLoop.Run(5);
        Assert.False(turret.gameObject.activeSelf);
        Player.transform.position = p + new Vector3(10f, 0f, 0f);
        EngineLoop.Run(3);
        Assert.True(turret.gameObject.activeSelf, "the player in its area turns the turret on");
        Player.transform.position = p;
        EngineLoop.Run(3);
        Assert.False(turret.gameObject.activeSelf);

        BulletShooter hatch = Monsters.Shooter("Hatch", p + new Vector3(20f, 3f, 0f), 270f, orb);
        Monsters.TriggeredShooter(p + new Vector3(20f, 0.5f, 0f), new Vector2(2f, 1f), true, hatch);
        // The cart is a gravity-free trigger body with a SpecialReceiver, starting 4 left of the
        // hatch area's centre. Pushing it right at 4 units a second brings it in, and the hatch
        // must fire within 60 frames.
        GameObject receiver = World.Thing("Cart", "Object", p + new Vector3(16f, 0.5f, 0f));
        receiver.AddComponent<BoxCollider2D>().isTrigger = true;
        receiver.AddComponent<Rigidbody2D>().gravityScale = 0f;
        receiver.AddComponent<SpecialReceiver>();
        receiver.SetActive(true);
        EngineLoop.Run(3);
        Assert.False(hatch.gameObject.activeSelf);
        receiver.GetComponent<Rigidbody2D>().velocity = new Vector2(4f, 0f);
        Assert.True(RunUntil(() => hatch.gameObject.activeSelf, 60), "a receiver coming in sets it off");

        BulletShooter[] row = new BulletShooter[3];
        for (int i = 0; i < 3; i++) row[i] = Monsters.Shooter("Row" + i, p + new Vector3(-10f - i, 6f, 0f), 270f, orb);
        MassiveBulletTrigger volley = Monsters.Volley(MassiveBulletShooter.e_MsvShoot.Inorder, new[] { 2, 0, 1 }, 0.2f, row);
        volley.gameObject.SetActive(true);
        // order records 1-based shooter numbers as each row member first turns active, because 0
        // already fills the empty array and would match shooter 0. The volley order {2, 0, 1} must
        // therefore come out as {3, 1, 2}.
        int[] order = new int[3];
        int fired = 0;
        for (int f = 0; f < 60 && fired < 3; f++)
        {
            for (int i = 0; i < 3; i++)
                if (row[i].gameObject.activeSelf && Array.IndexOf(order, i + 1) < 0) order[fired++] = i + 1;
            EngineLoop.Step();
        }
        Assert.Equal(new[] { 3, 1, 2 }, order);
    }
}
