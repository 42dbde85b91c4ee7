/// <summary>
/// Vertical direction as a sign: Down −1, Up 1, with no zero member.
/// </summary>
public enum E_Vertical
{
    Down = -1,
    Up = 1
}
