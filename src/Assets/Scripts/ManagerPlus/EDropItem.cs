/// <summary>
/// Three drop kinds with implicit values 0, 1 and 2.
/// </summary>
public enum EDropItem
{
    Coin_1,
    Coin_5,
    RestoreMP
}
