/// <summary>
/// Three platform kinds; Ground is the enum's default value.
/// </summary>
public enum E_PlatformType
{
    Ground,
    CanDownJump,
    Stair
}
