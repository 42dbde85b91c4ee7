/*
 * Drives the in-game menu through key presses sent by Press after NewGame, then reads the plate's
 * and the character panel's fields to check what they show. The plate test enables abilities, an
 * item and an HP level, and walks the plate and its ability list. The panel test opens the
 * character panel with its button's onClick and checks the panel's slide over 30 frames. It then
 * leaves the panel by a menu entry and, on a second opening, by the back key.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AbilityPageTests : GameTest
{
    [Fact]
    public void ThePlateShowsTheEnabledAbilitiesTheirKeysAndTheBoughtLevels()
    {
        NewGame();
        StaticDataManager data = Singleton<StaticDataManager>.Instance;
        // Jump is set in the player data and Dash and DoubleJump through the player's status, so
        // the plate has three abilities to list. HP level 2 gives a bought slot and an unbought
        // one to compare.
        data.SetPlayerDataAbility(Jump, true);
        data.playerstatusdata.Item_Importantdata[(int)ItemName.Emotion].b_ItemEnabled = true;
        Player._Status.SetAbilityTrue(Dash);
        Player._Status.SetAbilityTrue(DoubleJump);
        Singleton<ItemSellerData>.Instance.SetHPLevel(2);
        UI_Plate plate = Singleton<UIMainMenu>.Instance.ui_Ingame.ui_plate;

        Press(KeyCode.Escape);
        Press(KeyCode.UpArrow);
        Press(KeyCode.Z);
        // Slots 0 and 3 are enabled and slot 1 is not, so the enabled flags follow each slot
        // rather than filling from the front.
        Assert.True(plate.b_ItemEnabled[0] && !plate.b_ItemEnabled[1] && plate.b_ItemEnabled[3]);
        // At HP level 2, slot 1 shows its jade and slot 2 still shows its tail.
        Assert.True(plate.JadeObj_HP[1].activeSelf && !plate.TailObj_HP[1].activeSelf);
        Assert.True(!plate.JadeObj_HP[2].activeSelf && plate.TailObj_HP[2].activeSelf);
        Assert.True(plate.TailObj_MP[0].activeSelf);

        // Down then Z enters the ability list with Dash selected, and its name, explanation and
        // key hint fill the text fields.
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        Assert.Equal("대시", plate.txt_ExplainName.text);
        Assert.Equal("앞으로 빠르게 나아갑니다.", plate.txt_Explain.text);
        Assert.Equal("공중에서도 쓸 수 있습니다. 키: [L Shift]", plate.txt_SubExplain.text);
        Assert.Same(plate.Item_ability[0].spr_Positive, plate.Item_ability[0].img_Icon.sprite);
        Press(KeyCode.DownArrow);
        // One more step down lands on row 3, the double jump, and the first item's icon turns to
        // its negative sprite.
        Assert.Equal(3, plate.selecter_Ability.n_Selected_Y);
        Assert.Equal("2단 점프", plate.txt_ExplainName.text);
        Assert.Equal("공중에서 [Z]를 누르세요.", plate.txt_SubExplain.text);
        Assert.Same(plate.Item_ability[0].spr_Negative, plate.Item_ability[0].img_Icon.sprite);

        // Back goes out of the list to the plate's selector and empties the explanation name.
        Press(KeyCode.Escape);
        Assert.True(plate.selecter_Plate.gameObject.activeSelf);
        Assert.Equal(string.Empty, plate.txt_ExplainName.text);
    }

    [Fact]
    public void TheCharacterPanelSlidesInWithTheAbilitiesAndTheBoundKeysAndSlidesAway()
    {
        NewGame();
        Singleton<StaticDataManager>.Instance.SetPlayerDataAbility(Jump, true);
        UIMainMenu menu = Singleton<UIMainMenu>.Instance;
        UI_Character character = menu.GetComponentInChildren<UI_Character>(true);
        Press(KeyCode.Escape);
        menu.transform.Find("Character").GetComponent<Button>().onClick.Invoke();
        // The button puts the panel at y 1000, and 30 frames slide it to the origin while the main
        // menu moves to -1000 and the in-game selector hides.
        Assert.Equal(1000f, character.transform.localPosition.y);
        EngineLoop.Run(30);
        Assert.Equal(Vector3.zero, character.transform.localPosition);
        Assert.Equal(-1000f, menu.mainMenuObj.transform.localPosition.y);
        Assert.False(menu.ui_Ingame.selecter.gameObject.activeSelf);

        Press(KeyCode.Z);
        Assert.Equal("점프", character.txt_ExplainName.text);
        Assert.Equal("[Z]로 뛰어오릅니다.", character.txt_Explain.text);
        Press(KeyCode.RightArrow);
        // The slot to the right is locked, so it shows "???" and the locked sprite.
        Assert.Equal("???", character.txt_ExplainName.text);
        Assert.Same(character.spr_Locked200, character.img_Explain.sprite);

        // Back, then the entry two rows down, closes the panel: it hides at y 1000 and the main
        // menu returns to the origin.
        Press(KeyCode.Escape);
        Press(KeyCode.DownArrow);
        Press(KeyCode.DownArrow);
        Press(KeyCode.Z);
        EngineLoop.Run(30);
        Assert.False(character.gameObject.activeSelf);
        Assert.Equal(1000f, character.transform.localPosition.y);
        Assert.Equal(Vector3.zero, menu.mainMenuObj.transform.localPosition);
        Assert.True(menu.ui_Ingame.selecter.gameObject.activeSelf);

        menu.transform.Find("Character").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(30);
        Press(KeyCode.Escape);
        EngineLoop.Run(30);
        Assert.False(character.gameObject.activeSelf, "the back key slides the panel away");
        Assert.Equal(Vector3.zero, menu.mainMenuObj.transform.localPosition);
        Assert.True(menu.mainMenuObj.activeSelf);
    }
}
