/// <summary>
/// Three scene choices; StartTutorial is the enum's default value.
/// </summary>
public enum SceneEnum
{
    StartTutorial,
    Stage_first_2,
    MiddleBoss
}
