// Entry index in PassiveUIString/jsonPassiveUIText = value - 1 (UI_PassiveSkill subtracts one).
public enum PassiveSkillUI_JSON_TEXT
{
    Title_Passive = 1,
    Title_Offence,
    Title_Defence,
    Title_Explorer,
    Title_Get,
    Title_Cancel,
    Title_ExpPoint
}
