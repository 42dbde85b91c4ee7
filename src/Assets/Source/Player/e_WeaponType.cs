/// <summary>
/// Eight weapon kinds with implicit values 0 to 7.
/// </summary>
public enum e_WeaponType
{
    Sythe,
    Sword,
    Bow,
    Club,
    Umbrella,
    Lamp,
    Fan,
    Aide
}
