/// <summary>
/// Four blocker kinds; None is the enum's default value.
/// </summary>
public enum BlockerType
{
    None,
    Blocker,
    Blocker_Evadeable,
    Blocker_Player
}
