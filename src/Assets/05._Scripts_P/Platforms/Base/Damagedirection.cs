// PlayerStatus.SetDamagedPoint: 0 = monster, 1 = obstacle, any other value = damage as it is
public enum Damagedirection
{
    common = 2
}
