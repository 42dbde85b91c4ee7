/// <summary>
/// Facing stored as a sign, -1 for left and 1 for right.
/// </summary>
public enum LookingDirection
{
    Left = -1,
    Right = 1
}
