/// <summary>
/// The only named member is Emotion, set to 5.
/// </summary>
public enum ItemName
{
    Emotion = 5
}
