/// <summary>
/// Horizontal direction as a sign: Left −1, Right 1, with no zero member.
/// </summary>
public enum E_Horizontal
{
    Left = -1,
    Right = 1
}
