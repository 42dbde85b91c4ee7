/// <summary>
/// A soul range with reward, positive and negative page numbers and amounts.
/// </summary>
[System.Serializable]
public struct CollectedSoulCount
{
    public int n_SoulRange;
    public int n_ChangeToPageNo_Reward;
    public int n_ChangeToPageNo_Positive;
    public int n_ChangeToPageNo_Negative;
    public int n_CoinAmount;
    public int n_SpecificAmount;
}
