/*
 * Builds key prompt boxes, a skip box and tutorial key lines on a hint canvas, plus a world-space
 * box, and checks that each shows the bound key on a plate sized for the key's name. After a remap
 * each kind refreshes by its own route: SetItems, SetKey, or disabling and enabling the tutorial
 * lines. The second test checks key names for several key kinds, the Positive and Negative
 * aliases, a mouse binding, a swap and tag replacement in text.
 */
using UnityEngine;
using Xunit;

public class KeyPromptTests : GameTest
{
    [Fact]
    public void KeyPromptsShowTheBoundKeysAndFollowARemap()
    {
        Scenes.Boot();
        Program.RunStartPath();
        KeyResource keys = Singleton<KeyResource>.Instance;
        // The canvas stays inactive until the boxes are configured, so b_DefaultActive is already
        // set when they are first enabled by SetActive(true).
        GameObject canvas = Scenes.Inactive("Hints", null);
        KeyExplainBox_UI dash = Menus.KeyBox("Dash", canvas.transform, KEY.DASH);
        dash.b_DefaultActive = true;
        KeyExplainBox_Skip skip = Menus.UI<KeyExplainBox_Skip>("Skip", canvas.transform);
        skip.b_DefaultActive = true;
        TutoExplainSetter lines = MenuPages.KeyLines("Lines", canvas.transform, "TutorialUI/jsonTutoKeyExplain", 3);
        canvas.SetActive(true);
        KeyExplainBox attack = MenuPages.WorldKeyBox("AttackHint", Vector3.zero, KEY.ATTACK);

        Assert.Equal("X", attack.txt_Key.text);
        // A one-letter key uses the short plate, while the longer names L Shift and Space below
        // use the long plate.
        Assert.Same(keys.spr_Key_Short, attack.sprr_background.sprite);
        Assert.False(attack.xboxImg.enabled, "no pad: keyboard plates");
        Assert.Equal("L Shift", dash.txt_Key.text);
        Assert.Same(keys.spr_Key_Long, dash.sprr_background.sprite);
        Assert.Equal(new Vector2(140f, 70f), dash.sprr_background.rectTransform.sizeDelta);
        Assert.Equal("ESC", skip.txt_Key.text);
        UI_MenuKeyExplain menuKeys = Singleton<UIMainMenu>.Instance.ui_MenuKeyExplain;
        Assert.Equal("Z", menuKeys.key_Positive.txt_Key.text);
        Assert.Equal("확인", menuKeys.txt_Positive.text);
        TutoExplainSetter.ExplainLine move = lines.explainline[0];
        // b_ObjType marks which of the line's three key boxes are in use; the third is false, and
        // the later assert finds its box inactive.
        Assert.Equal(new[] { true, true, false }, move.b_ObjType);
        Assert.Same(keys.spr_Key_Left, move.KeyExplain[0].sprr_background.sprite);
        Assert.Same(keys.spr_Key_Right, move.KeyExplain[1].sprr_background.sprite);
        Assert.False(move.KeyExplain[2].gameObject.activeSelf);
        Assert.Equal("이동", move.txt[2].text);
        Assert.Equal("X", lines.explainline[2].KeyExplain[0].txt_Key.text);

        Singleton<KeyMappingManager>.Instance.SetKeyMap_Attack(KeyCode.Space);
        attack.SetItems();
        Assert.Equal("Space", attack.txt_Key.text);
        Assert.Same(keys.spr_Key_Long, attack.sprr_background.sprite);
        // The menu's negative key follows the attack key, as the second test's Negative check
        // shows, which is why it now reads Space.
        menuKeys.SetKey();
        Assert.Equal("Space", menuKeys.key_Negative.txt_Key.text);
        // Disabling and enabling the object is what refreshes the tutorial line's keys here.
        lines.gameObject.SetActive(false);
        lines.gameObject.SetActive(true);
        Assert.Equal("Space", lines.explainline[2].KeyExplain[0].txt_Key.text);
    }

    [Fact]
    public void KeyNamesFollowTheKeyKindsAndARemapOntoABoundKeySwapsThem()
    {
        Scenes.Boot();
        Program.RunStartPath();
        KeyResource keys = Singleton<KeyResource>.Instance;
        KeyMappingManager mapping = Singleton<KeyMappingManager>.Instance;
        Assert.Equal("←", keys.GetKeyString(KEY.LEFT));
        Assert.Equal("Tab", keys.GetKeyString(KEY.MAP));
        Assert.Equal("1", keys.GetKeyString(KEY.WEAPON_1));
        Assert.Equal(mapping.jump, keys.GetCurrentKeyCode(KEY.Positive));
        Assert.Equal(mapping.attack, keys.GetCurrentKeyCode(KEY.Negative));
        mapping.SetKeyMap_Skill(KeyCode.Mouse0);
        Assert.Equal("ERROR", keys.GetKeyString(KEY.SKILL));
        Assert.False(keys.GetPossibleKeyboardKey(KeyCode.Mouse0));

        mapping.SetKeyMap_Attack(KeyCode.Z);
        Assert.Equal(KeyCode.Z, mapping.attack);
        Assert.Equal(KeyCode.X, mapping.jump);
        Assert.Equal("X", PlayerPrefs.GetString(KeyMappingManager.jumpKey));
        TMPro.TextMeshProUGUI text = Menus.UI<TMPro.TextMeshProUGUI>("Explain", null);
        text.text = "<Key_Attack> attacks, <Key_Jump> jumps, <Key_Weapon_L> <Key_Weapon_R> change weapons";
        keys.CheckKeymap(text);
        // Each angle-bracket tag becomes the bound key in square brackets: attack Z and jump X
        // after the swap, and the weapon keys Q and W.
        Assert.Equal("[Z] attacks, [X] jumps, [Q] [W] change weapons", text.text);
    }
}
