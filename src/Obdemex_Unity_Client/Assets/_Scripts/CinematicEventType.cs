/// <summary>
/// Two choices for which progress a cinematic event is checked against.
/// </summary>
public enum CinematicEventType
{
    byMainProgress,
    byNPCProgress
}
