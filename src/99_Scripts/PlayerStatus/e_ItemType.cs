/// <summary>
/// Three item kinds with implicit values 0, 1 and 2.
/// </summary>
public enum e_ItemType
{
    HPPotion,
    MPPotion,
    AntiDot
}
