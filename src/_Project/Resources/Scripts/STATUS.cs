// index into PlayerData.b_AbilityEnabled: 13 = changing into the other form (PlayerMover.b_CanChangePlayer)
public enum STATUS
{
    Spirit = 13
}
