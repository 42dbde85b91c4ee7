// Entry index in ETC/jsonGoBack = value - 1 (UI_PassiveSkill subtracts one).
public enum EtcUI_JSON_TEXT
{
    GoBack = 1
}
