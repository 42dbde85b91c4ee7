/*
 * Opens the passive skill page in a new game with a chosen number of points, then walks the
 * defence tree with key presses. The first test learns Plus Action and checks the selector, the
 * highlight mask, the confirmation, the point cost, the sprite change and the save file. The
 * second test checks the three gates that block learning: a missing Aide ability, a prerequisite
 * skill not yet learned, and too few points.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PassiveSkillTests : GameTest
{
    /// <summary>
    /// Grants the points before opening the menu. Three rows down and Z in the pause menu lead to
    /// the passive page, whose panel is returned.
    /// </summary>
    static UI_PassiveSkill OpenPassives(int points)
    {
        NewGame();
        Singleton<StaticDataManager>.Instance.SetPlayerDataAbility(Jump, true);
        Player._Status.AddCurrentSpecificPoint(points);
        Press(KeyCode.Escape);
        for (int i = 0; i < 3; i++) Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        return Singleton<UIMainMenu>.Instance.ui_Ingame.ui_passive;
    }

    [Fact]
    public void ChoosingAnOpenSkillWithEnoughPointsLearnsItAndChangesItsIcon()
    {
        UI_PassiveSkill passive = OpenPassives(1);
        // Aide is unlocked after the page is already open, so InitAll rebuilds the page to reflect
        // it.
        Player._Status.SetAbilityTrue((int)HandleData.e_PlayerAbility.e_AideUnlock);
        passive.InitAll();
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        Assert.Equal("1", passive.txt_PointAmount.text);

        // One row down and Z enter the defence tree on Item_Defence[1], Plus Action. The invert
        // mask follows whichever icon is current.
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.True(passive.selecter_Defence.gameObject.activeSelf);
        GameObject plus = passive.Item_Defence[1].obj;
        Assert.Same(plus, passive.selecter_Defence.Current);
        Assert.Equal(plus.transform.position, passive.passiveIconInvert.img_InvertMask.transform.position);
        Assert.Equal("플러스 액션", passive.txt_ExplainName.text);
        Assert.Equal("필요 포인트: 1", passive.txt_Flavor.text);
        // From Item_Defence[1], Down moves to Item_Defence[4] and Up moves back.
        Press(KeyCode.DownArrow);
        Assert.Same(passive.Item_Defence[4].obj, passive.selecter_Defence.Current);
        Assert.Equal(passive.Item_Defence[4].obj.transform.position, passive.passiveIconInvert.img_InvertMask.transform.position);
        Press(KeyCode.UpArrow);

        // The first Z opens the go_GetSkill confirmation and the second one accepts it. That sets
        // slot 8 of b_SpecificEnabled, spends the one point (1 to 0), swaps the icon to
        // spr_Positive and returns focus to the top-level selector.
        Press(KeyCode.Z);
        Assert.True(passive.go_GetSkill.activeSelf);
        Assert.True(passive.passiveIconInvert.img_InvertMask.gameObject.activeSelf);
        Press(KeyCode.Z);
        Assert.True(data.b_SpecificEnabled[8].b_Enabled);
        Assert.Equal(0, data.n_CurrentSpecificPoint);
        Assert.Same(passive.Item_Defence[1].spr_Positive, passive.Item_Defence[1].img_Icon.sprite);
        Assert.False(passive.go_GetSkill.activeSelf);
        Assert.True(passive.selecter_Passive.gameObject.activeSelf);
        Press(KeyCode.DownArrow);
        Assert.Equal("0", passive.txt_PointAmount.text);
        Assert.True(File.Exists(Path.Combine(saveFolder, "SavePassive")), "the passive save is written");
    }

    [Fact]
    public void AMissingAbilityRootOrPointKeepsASkillFromBeingLearned()
    {
        // Two points would cover Plus Action, so any refusal here has to come from the ability
        // gate.
        UI_PassiveSkill passive = OpenPassives(2);
        PlayerData data = Singleton<StaticDataManager>.Instance.playerstatusdata;
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        // Without Aide the icon shows spr_Locked, and Z opens no confirmation.
        Assert.Same(passive.spr_Locked, passive.Item_Defence[1].img_Icon.sprite);
        Press(KeyCode.Z);
        Assert.False(passive.go_GetSkill.activeSelf, "Plus Action needs Aide");
        Assert.False(data.b_SpecificEnabled[8].b_Enabled);

        Player._Status.SetAbilityTrue((int)HandleData.e_PlayerAbility.e_AideUnlock);
        Player._Status.SetAbilityTrue(Dash);
        // Escape backs out and Z enters again. From Item_Defence[1], Down then Left reach
        // Item_Defence[3], Counter.
        Press(KeyCode.Escape);
        Press(KeyCode.Z);
        Press(KeyCode.DownArrow);
        Press(KeyCode.LeftArrow);
        Assert.Same(passive.Item_Defence[3].obj, passive.selecter_Defence.Current);
        Press(KeyCode.Z);
        Assert.False(passive.go_GetSkill.activeSelf, "Counter needs Plus Action first");

        // Learning Plus Action takes 2 points down to 1, and ReduceCurrentSpecificPoint(1) leaves
        // 0. Counter is refused at 0, then AddCurrentSpecificPoint(2) raises the total to 2 and
        // the confirmation opens.
        Press(KeyCode.UpArrow);
        Press(KeyCode.Z);
        Press(KeyCode.Z);
        Assert.True(data.b_SpecificEnabled[8].b_Enabled);
        Player._Status.ReduceCurrentSpecificPoint(1);
        Press(KeyCode.Z);
        Press(KeyCode.DownArrow);
        Press(KeyCode.LeftArrow);
        Assert.Same(passive.Item_Defence[3].obj, passive.selecter_Defence.Current);
        Press(KeyCode.Z);
        Assert.False(passive.go_GetSkill.activeSelf, "Counter needs two points");
        Player._Status.AddCurrentSpecificPoint(2);
        Press(KeyCode.Z);
        Assert.True(passive.go_GetSkill.activeSelf);
    }
}
