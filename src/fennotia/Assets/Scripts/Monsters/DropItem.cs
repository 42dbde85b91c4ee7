/// <summary>
/// Serializable set of drop item kinds sharing one drop rate.
/// </summary>
[System.Serializable]
public struct DropItem
{
    public EDropItem[] e_DropItem;
    public float f_DropRate;
}
