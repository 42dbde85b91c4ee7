/// <summary>
/// Explicit 0 and 1, then Off, ReadyLetter and EndLetter as 2 to 4.
/// </summary>
public enum EMorseEvent
{
    Dot = 0,
    Line = 1,
    Off,
    ReadyLetter,
    EndLetter
}
