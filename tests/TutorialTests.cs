/*
 * Tests the tutorial areas that the MenuPages helpers build inside a new game. It covers a popup
 * hint that stops movement and shows only once, hints for each form that wait on a learned
 * ability, and areas that grant an ability or weapon on entry. The player reaches each area by
 * holding the right arrow through the engine loop. The once-only rule is checked again after a
 * scene reload and after a save followed by Continue.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : WorldTest
{
    /// <summary>
    /// Holds right until x is passed or 240 frames run out. It then releases the key and steps once
    /// more, so the release takes effect before the caller's next assertion.
    /// </summary>
    static void RunRightUntil(float x)
    {
        Input.SetKey(KeyCode.RightArrow, true);
        for (int i = 0; i < 240 && Player.transform.position.x < x; i++) EngineLoop.Step();
        Input.SetKey(KeyCode.RightArrow, false);
        EngineLoop.Step();
    }

    /// <summary>
    /// Called again after each reload or Continue, so the test holds the area built for the new
    /// scene.
    /// </summary>
    static TutorialScript DashTutorial() { return MenuPages.Tutorial("DashTuto", new Vector3(8f, 0f, 0f), new Vector2(2f, 4f), 0); }

    [Fact]
    public void ATutorialAreaShowsItsHintOnceAndTheConfirmKeyClosesIt()
    {
        NewGame();
        TutorialScript tuto = DashTutorial();
        GameObject popup = tuto.tutoCanvas.obj_Canvas;
        UI_Tuto_ExplainBox box = popup.GetComponent<UI_Tuto_ExplainBox>();

        RunRightUntil(7.5f);
        Assert.True(popup.activeSelf, "entering the area opens the tutorial");
        Assert.True(Player.b_isPopUp);
        Assert.Equal("대시", box.txt_Title.text);
        Assert.Equal("공중에서도 쓸 수 있습니다. 키: [L Shift]", box.txt_SubExplain.text);
        float x = Player.transform.position.x;
        // Right is held for 30 frames while the popup is open, yet x must not change at one
        // decimal: the popup blocks movement.
        Press(KeyCode.RightArrow, 30);
        Assert.Equal(x, Player.transform.position.x, 1);

        Press(KeyCode.Z);
        Assert.False(popup.activeSelf);
        Assert.False(Player.b_isPopUp);
        // Walking past the area to x 12 must not open the popup again.
        RunRightUntil(12f);
        Assert.False(popup.activeSelf, "a tutorial shows only once");

        ReloadScene();
        RunUntilPlayable(Scenes.FirstStage);
        tuto = DashTutorial();
        RunRightUntil(12f);
        Assert.False(tuto.tutoCanvas.obj_Canvas.activeSelf, "a tutorial seen stays seen after a reload");
        // The current slot is saved before the restart so that Continue has this seen state to
        // load.
        Singleton<StaticDataManager>.Instance.SaveData(Singleton<StaticDataManager>.Instance.n_CurrentSlot);
        SaveTests.Restart();
        SaveTests.Continue();
        tuto = DashTutorial();
        RunRightUntil(12f);
        Assert.False(tuto.tutoCanvas.obj_Canvas.activeSelf, "and after a save and Continue");
        // Passing x 9 shows that the walk went through the area without a popup stopping it.
        Assert.True(Player.transform.position.x > 9f);
    }

    [Fact]
    public void FormHintsShowForTheCurrentFormOnlyOnceTheChangeIsLearned()
    {
        NewGame();
        // The area is centred on the player, so the finder reports the player inside after two
        // frames.
        Tutorial_PlayerOn hints = MenuPages.FormHints("FormHints", Player.transform.position, new Vector2(4f, 4f));
        EngineLoop.Run(2);
        Assert.True(hints.finder.b_isPlayerOn);
        Assert.False(hints.Tutorial_Areum.activeSelf, "not before the change into Aide is learned");

        // Setting STATUS.Spirit is what unlocks the hints. One step later, only the hint for the
        // current form shows.
        Player._Status.SetAbilityTrue((int)STATUS.Spirit);
        EngineLoop.Step();
        Assert.True(hints.Tutorial_Areum.activeSelf);
        Assert.False(hints.Tutorial_Aide.activeSelf);
        // A form change swaps the active hint within one step.
        Player._Mover.ChangePlayerTypeToWithOutSound(PlayerMover.PlayerType.Aide);
        EngineLoop.Step();
        Assert.False(hints.Tutorial_Areum.activeSelf);
        Assert.True(hints.Tutorial_Aide.activeSelf);

        // The form is changed before the player walks out, so the check below also covers a form
        // that has no hint here.
        Player._Mover.ChangePlayerTypeToWithOutSound(PlayerMover.PlayerType.Lilly);
        RunRightUntil(7f);
        Assert.False(hints.finder.b_isPlayerOn);
        Assert.False(hints.Tutorial_Areum.activeSelf, "outside the area nothing shows");
    }

    [Fact]
    public void AnAbilityAreaGrantsItsAbilityOrWeaponAndTheSkillHintsAppear()
    {
        NewGame();
        // obj[0] and obj[1] are this set's hint objects. They stay off until the matching ability
        // is granted.
        Tutorial_SkillEnabled dashHints = MenuPages.SkillHints("DashHints", 9, 2);
        MenuPages.AbilityGainArea("DashGain", new Vector3(6f, 0f, 0f), new Vector2(1f, 4f), 9, false, false);
        // The true flag makes this a weapon area, so 3 names a weapon; the check further down
        // confirms that ability 3 stays off.
        MenuPages.AbilityGainArea("WeaponGain", new Vector3(9f, 0f, 0f), new Vector2(1f, 4f), 3, true, false);
        EngineLoop.Step();
        Assert.False(dashHints.obj[1].activeSelf);
        Assert.False(Player._Mover.b_CanDash);

        RunRightUntil(7f);
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        Assert.True(data.b_AbilityEnabled[Dash].b_Enabled);
        Assert.True(Player._Mover.b_CanDash);
        Assert.True(dashHints.obj[0].activeSelf && dashHints.obj[1].activeSelf);
        // At x 7 the player has not yet reached the weapon area at x 9.
        Assert.False(data.b_WeaponEnabled[(int)e_WeaponType.Club].b_Enabled);
        RunRightUntil(10f);
        Assert.True(data.b_WeaponEnabled[(int)e_WeaponType.Club].b_Enabled);
        Assert.False(data.b_AbilityEnabled[3].b_Enabled, "a weapon area gives the weapon, not the ability of that number");

        // The final true flag makes this area grant every weapon and every ability, which
        // TrueForAll checks below.
        MenuPages.AbilityGainArea("AllGain", new Vector3(12f, 0f, 0f), new Vector2(1f, 4f), 0, false, true);
        RunRightUntil(13f);
        Assert.True(System.Array.TrueForAll(data.b_WeaponEnabled, w => w.b_Enabled));
        Assert.True(System.Array.TrueForAll(data.b_AbilityEnabled, a => a.b_Enabled));
    }
}
