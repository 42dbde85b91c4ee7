/// <summary>
/// Serializable holding of one item: an enabled flag with current and maximum counts.
/// </summary>
[System.Serializable]
public struct ItemData
{
    public bool b_ItemEnabled;
    public int n_CurrentItem;
    public int n_MaxItem;
}
