/// <summary>
/// Four item states; Null is the enum's default value.
/// </summary>
public enum itemstate
{
    Null,
    Enabled,
    Disabled,
    Locked
}
