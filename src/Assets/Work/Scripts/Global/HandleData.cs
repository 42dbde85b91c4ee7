public class HandleData
{
    // index into PlayerData.b_AbilityEnabled: 19 = Aide unlocked (PlayerStatus.SetAideOnHead)
    public enum e_PlayerAbility
    {
        e_AideUnlock = 19
    }
}
