/// <summary>
/// Seven platform materials, Ch1 to Ch7; Ch1 is the default.
/// </summary>
public enum E_PlatformMaterial
{
    Ch1,
    Ch2,
    Ch3,
    Ch4,
    Ch5,
    Ch6,
    Ch7
}
